/*
 * Supplies the work item sizes that columns can be shown in.
 */
using System.Collections.Generic;

namespace VisualWip.Core
{
    public interface IWorkItemSizeProvider
    {
        IEnumerable<WorkItemSize> GetSizes();
    }
}
