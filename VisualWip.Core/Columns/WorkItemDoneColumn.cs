using System.Collections.Generic;

namespace VisualWip.Core.Columns
{
    /// <summary>
    /// Shows the stage's finished items; its items in progress count against the limit.
    /// </summary>
    public class WorkItemDoneColumn : WorkItemColumnBase
    {
        public WorkItemDoneColumn(IWorkItemProvider workItemProvider) : base(workItemProvider)
        {
        }

        protected override IEnumerable<Slot> BuildSlots()
        {
            var settings = (WorkItemDualQueryColumnSettingBase)Settings;
            return CreateSlots(WorkItemProvider.GetWork(settings.SecondQuery), WorkItemProvider.GetWorkCount(settings.FirstQuery));
        }
    }
}
