/*
 * Runs a tree query. The link query yields parent-child link records, the distinct target ids are
 * batch-read from the store with id and title, and the transformer rebuilds the nesting from the
 * links.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core;
using VisualWip.Core.Utils;

namespace VisualWip.TFS2010Providers {
	public class WorkItemHierarchicalQuery : WorkItemQueryBase {
		private const string SelectFromWorkitems = "SELECT [System.Id], [System.Title] FROM WorkItems";

		protected override Collection<VisualWip.Core.WorkItem> RunGetWork(TfsWorkItemWorkProvider workItemWorkProvider) {
			var batch = new BatchReadParameterCollection();
			var query = new Query(workItemWorkProvider.WorkItemStore, QueryText, workItemWorkProvider.QueryContext);
			var workItemLinkInfos = query.RunLinkQuery();
			// An empty link result returns before any batch read.
			if(workItemLinkInfos.Length == 0) {
				return new Collection<VisualWip.Core.WorkItem>();
			}
			return WorkItemTransformer.BuildHierarchy(workItemLinkInfos, GetFlatListOfWorkItems(workItemWorkProvider, workItemLinkInfos, batch), workItemWorkProvider);
		}

		protected override int RunGetWorkCount(TfsWorkItemWorkProvider workItemWorkProvider) {
			var query = new Query(workItemWorkProvider.WorkItemStore, QueryText, workItemWorkProvider.QueryContext);
			var workItemLinkInfos = query.RunLinkQuery();
			// Top-level records have SourceId 0, so only roots are counted: links (0→5), (5→7),
			// (0→9) give 2.
			return workItemLinkInfos.Count(x => x.SourceId == 0);
		}

		private static WorkItemCollection GetFlatListOfWorkItems(TfsWorkItemWorkProvider workItemWorkProvider, WorkItemLinkInfo[] links, BatchReadParameterCollection batch) {
			foreach (var workItemLinkInfo in links) {
				// An id that appears in several links is read only once.
				if (!batch.Contains(workItemLinkInfo.TargetId)) {
					batch.Add(new BatchReadParameter(workItemLinkInfo.TargetId));
				}
			}
			return workItemWorkProvider.WorkItemStore.Query(batch, SelectFromWorkitems);
		}
	}
}
