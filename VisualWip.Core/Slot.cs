namespace VisualWip.Core
{
    /// <summary>
    /// One place in a work item column.
    /// </summary>
    public class Slot
    {
        public WorkItem WorkItem { get; set; }

        public bool IsInWorkInProgressLimit { get; set; }

        public bool IsAvailableSlot { get; set; }
    }
}
