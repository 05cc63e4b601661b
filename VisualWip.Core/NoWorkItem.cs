namespace VisualWip.Core
{
    /// <summary>
    /// Stands in a slot that holds no work item.
    /// </summary>
    public class NoWorkItem : WorkItem
    {
    }
}
