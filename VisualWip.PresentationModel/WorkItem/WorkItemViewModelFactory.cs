/*
 * Picks the view model for a slot's work item: a NoWorkItem placeholder gets NoWorkItemViewModel
 * with its empty heading, and anything else a plain WorkItemViewModel.
 */
namespace VisualWip.PresentationModel.WorkItem
{
    using Core;

    public static class WorkItemViewModelFactory
    {
        public static WorkItemViewModel Create(Slot slot, WorkItemQuerySettingBase setting)
        {
            var noWorkItem = slot.WorkItem as NoWorkItem;

            if (noWorkItem != null) return new NoWorkItemViewModel(noWorkItem, setting);

            return new WorkItemViewModel(slot.WorkItem, setting);
        }
    }
}
