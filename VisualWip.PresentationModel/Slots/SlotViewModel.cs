/*
 * Presents a slot to the view. It pairs the slot's availability and limit state with a work item
 * view model built once, at construction, from the slot and the query setting. It listens to the
 * setting and re-raises HasWorkInProgressLimit when the setting reports a property of that name.
 * IsAvailableSlot and IsInWorkInProgressLimit read the slot on each get but raise no
 * notifications.
 */
namespace VisualWip.PresentationModel.Slots
{
    using System.ComponentModel;
    using Core;
    using Core.Utils;
    using WorkItem;

    public class SlotViewModel : INotifyPropertyChanged
    {
        private readonly WorkItemQuerySettingBase _setting;
        private readonly Slot _slot;
        private readonly WorkItemViewModel _workItemViewModel;

        public SlotViewModel(Slot slot, WorkItemQuerySettingBase setting)
        {
            _slot = slot;
            _setting = setting;
            _setting.PropertyChanged += SettingPropertyChanged;
            _workItemViewModel = WorkItemViewModelFactory.Create(_slot, setting);
        }
        
        public WorkItemViewModel WorkItem
        {
            get { return _workItemViewModel; }
        }

        public bool IsAvailableSlot
        {
            get { return _slot.IsAvailableSlot; }
        }

        public bool HasWorkInProgressLimit
        {
            get { return _setting.HasWorkInProgressLimit; }
        }

        public bool IsInWorkInProgressLimit
        {
            get { return _slot.IsInWorkInProgressLimit; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SettingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Compares against this class's own property name, which matches only because the
            // setting's property bears the same name.
            if (e.PropertyName == PropertyHelper.Name(() => HasWorkInProgressLimit))
            {
                PropertyChanged.OnPropertyChanged(this, () => HasWorkInProgressLimit);
            }
        }
    }
}
