/*
 * A behavior holding one work item and the provider that acts on it.
 */
namespace VisualWip.Core
{
    public class OpenWorkItemBehavior : IWorkItemBehavior
    {
        public WorkItem WorkItem { get; set; }

        public object Provider { get; set; }
    }
}
