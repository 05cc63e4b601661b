/*
 * Runs queries for work items or a count; fetches one item by id.
 */
using System.Collections.ObjectModel;

namespace VisualWip.Core
{
    public interface IWorkItemProvider
    {
        Collection<WorkItem> GetWork(IQuery query);

        int GetWorkCount(IQuery query);

        WorkItem GetWorkItem(string id);
    }
}
