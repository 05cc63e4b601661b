/*
 * View model for an empty slot's placeholder work item; it behaves like any work item except that
 * its heading is always empty.
 */
namespace VisualWip.PresentationModel.WorkItem
{
    using Core;

    public class NoWorkItemViewModel : WorkItemViewModel
    {
        public NoWorkItemViewModel(WorkItem workItem, WorkItemQuerySettingBase setting)
            : base(workItem, setting)
        {
        }

        public override string Heading
        {
            get { return string.Empty; }
        }
    }
}
