/*
 * Gives the three shared size instances, largest first; every call returns those same objects.
 */
using System.Collections.Generic;

namespace VisualWip.Core
{
    public class StaticWorkItemSizeProvider : IWorkItemSizeProvider
    {
        public IEnumerable<WorkItemSize> GetSizes()
        {
            return new[] { WorkItemSize.Large, WorkItemSize.Medium, WorkItemSize.Small };
        }
    }
}
