/*
 * Links a work item column's SlotsChanged event to a fresh list of slot view models, each built
 * from a slot and the column's settings, and announces SlotViewModels so the view rebinds.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Core;
    using Core.Columns;
    using Slots;

    /// <summary>
    /// A column of work items; its slot view models are made again each time the column refreshes.
    /// </summary>
    public class WorkItemColumnViewModel : ColumnViewModelBase
    {
        private readonly WorkItemColumnBase _workItemColumn;

        public WorkItemColumnViewModel(Application application, WorkItemColumnBase column, IColumnBuilder columnBuilder)
            : base(application, column, columnBuilder)
        {
            _workItemColumn = column;
            _workItemColumn.SlotsChanged += ColumnSlotsChanged;
            // The first list reflects the column's current slots, which are empty if it hasn't
            // refreshed yet.
            SlotViewModels = CreateSlotViewModels();
        }

        public ReadOnlyCollection<SlotViewModel> SlotViewModels { get; private set; }

        public ColumnType ColumnType
        {
            get { return _workItemColumn.Settings.ColumnType; }
        }

        protected override void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.SettingsPropertyChanged(sender, e);
            // ColumnType is bubbled too when the settings report a change of that name.
            BubbleOnPropertyChanged(e, this, () => ColumnType);
        }

        private void ColumnSlotsChanged(object sender, EventArgs e)
        {
            // The whole list is replaced, not edited, then announced.
            SlotViewModels = CreateSlotViewModels();
            OnPropertyChanged(this, () => SlotViewModels);
        }

        private ReadOnlyCollection<SlotViewModel> CreateSlotViewModels()
        {
            // Slot view models keep the column's slot order.
            return new ReadOnlyCollection<SlotViewModel>(_workItemColumn.Slots
                .Select(slot => SlotViewModelFactory.Create(slot, _workItemColumn.Settings))
                .ToList());
        }
    }
}
