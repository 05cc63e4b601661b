namespace VisualWip.Core
{
    /// <summary>
    /// Gives the size one level down: Large, then Medium, then Small, which stays Small.
    /// </summary>
    public class WorkItemSizeStratergy
    {
        public WorkItemSize NextSize(WorkItemSize size)
        {
            return WorkItemSize.Large.Equals(size) ? WorkItemSize.Medium : WorkItemSize.Small;
        }
    }
}
