using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VisualWip.Core.Columns
{
    /// <summary>
    /// A column of work items from a provider, one slot a work item in query order, rebuilt on
    /// each refresh.
    /// </summary>
    public abstract class WorkItemColumnBase : Column
    {
        protected WorkItemColumnBase(IWorkItemProvider workItemProvider)
        {
            WorkItemProvider = workItemProvider;
            Slots = new ReadOnlyCollection<Slot>(new List<Slot>());
        }

        protected IWorkItemProvider WorkItemProvider { get; private set; }

        public new WorkItemQuerySettingBase Settings
        {
            get { return (WorkItemQuerySettingBase)base.Settings; }
            set { base.Settings = value; }
        }

        public ReadOnlyCollection<Slot> Slots { get; private set; }

        public event EventHandler SlotsChanged;

        public override void Refresh()
        {
            Slots = new ReadOnlyCollection<Slot>(BuildSlots().ToList());
            var handler = SlotsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected abstract IEnumerable<Slot> BuildSlots();

        /// <summary>
        /// Work counted elsewhere takes its places under the limit first; the shown items take the
        /// places that are left, in order.
        /// </summary>
        protected IEnumerable<Slot> CreateSlots(IEnumerable<WorkItem> workItems, int countedElsewhere)
        {
            var placesInLimit = Settings.WorkInProgressLimit - countedElsewhere;
            return workItems.Select((workItem, index) => new Slot
            {
                WorkItem = workItem,
                IsInWorkInProgressLimit = Settings.HasWorkInProgressLimit && index < placesInLimit
            });
        }
    }
}
