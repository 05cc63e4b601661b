/*
 * Creates a slot view model from a slot and its query setting, adding nothing else.
 */
namespace VisualWip.PresentationModel.Slots
{
    using Core;

    public static class SlotViewModelFactory
    {
        public static SlotViewModel Create(Slot slot, WorkItemQuerySettingBase setting)
        {
            return new SlotViewModel(slot, setting);
        }
    }
}
