using System.Collections.Generic;
using System.Linq;

namespace VisualWip.Core.Columns
{
    /// <summary>
    /// Shows both halves of the stage, the items in progress first.
    /// </summary>
    public class WorkItemDoingDoneColumn : WorkItemColumnBase
    {
        public WorkItemDoingDoneColumn(IWorkItemProvider workItemProvider) : base(workItemProvider)
        {
        }

        protected override IEnumerable<Slot> BuildSlots()
        {
            var settings = (WorkItemDualQueryColumnSettingBase)Settings;
            return CreateSlots(WorkItemProvider.GetWork(settings.FirstQuery).Concat(WorkItemProvider.GetWork(settings.SecondQuery)), 0);
        }
    }
}
