using System.Collections.Generic;

namespace VisualWip.Core.Columns
{
    /// <summary>
    /// Shows the stage's items in progress; its finished items count against the limit.
    /// </summary>
    public class WorkItemDoingColumn : WorkItemColumnBase
    {
        public WorkItemDoingColumn(IWorkItemProvider workItemProvider) : base(workItemProvider)
        {
        }

        protected override IEnumerable<Slot> BuildSlots()
        {
            var settings = (WorkItemDualQueryColumnSettingBase)Settings;
            return CreateSlots(WorkItemProvider.GetWork(settings.FirstQuery), WorkItemProvider.GetWorkCount(settings.SecondQuery));
        }
    }
}
