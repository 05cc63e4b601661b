/*
 * Builds a single-query column's slots from the query's items with nothing counted elsewhere, then
 * may pad them; Settings recasts the base settings to the single-query type.
 */
using System.Collections.Generic;
using System.Linq;

namespace VisualWip.Core.Columns
{
    /// <summary>
    /// Shows the first query's items; with Availibility the free places under the limit follow as
    /// available slots.
    /// </summary>
    public class WorkItemSingleColumn : WorkItemColumnBase
    {
        public WorkItemSingleColumn(IWorkItemProvider workItemProvider) : base(workItemProvider)
        {
        }

        public new WorkItemSingleQuerySetting Settings
        {
            get { return (WorkItemSingleQuerySetting)base.Settings; }
            set { base.Settings = value; }
        }

        protected override IEnumerable<Slot> BuildSlots()
        {
            // ToList so that padding slots can be appended after the query's items.
            var slots = CreateSlots(WorkItemProvider.GetWork(Settings.FirstQuery), 0).ToList();
            if (Settings.Availibility)
            {
                // With limit 5 and 3 items, two padding slots follow; a limit of 0, or 5 or more
                // items, adds none.
                for (var free = Settings.WorkInProgressLimit - slots.Count; free > 0; free--)
                {
                    slots.Add(new Slot { WorkItem = new NoWorkItem(), IsAvailableSlot = true, IsInWorkInProgressLimit = true });
                }
            }

            return slots;
        }
    }
}
