/*
 * Runs a flat query. Work is the store's result list transformed item by item, and the count comes
 * from a count query that fetches no items.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core;
using VisualWip.Core.Utils;

namespace VisualWip.TFS2010Providers {
	public class WorkItemListQuery : WorkItemQueryBase {
        protected override Collection<VisualWip.Core.WorkItem> RunGetWork(TfsWorkItemWorkProvider workItemWorkProvider) {
			// Macros in the query text resolve from the provider's QueryContext.
			return WorkItemTransformer.Transform(workItemWorkProvider.WorkItemStore.Query(QueryText, workItemWorkProvider.QueryContext), workItemWorkProvider);
		}

		protected override int RunGetWorkCount(TfsWorkItemWorkProvider workItemWorkProvider) {
			var query = new Query(workItemWorkProvider.WorkItemStore, QueryText, workItemWorkProvider.QueryContext);
			return query.RunCountQuery();
		}
	}
}
