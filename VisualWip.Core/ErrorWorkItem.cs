namespace VisualWip.Core
{
    /// <summary>
    /// Shows a failure to get work in the place of the work items.
    /// </summary>
    public class ErrorWorkItem : WorkItem
    {
    }
}
