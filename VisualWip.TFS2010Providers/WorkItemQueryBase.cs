/*
 * Shared base for stored TFS queries. Subclasses supply how a query runs, while this class fills
 * the query text from the store by QueryId when it is blank and turns failures into fallback
 * results. Only QueryId is persisted, so a loaded query reads its text again on first use.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using VisualWip.Core;
using VisualWip.Core.Utils;

namespace VisualWip.TFS2010Providers {
	public abstract class WorkItemQueryBase : IQuery, IPersistable {
		public Guid QueryId { get; set; }
		protected abstract Collection<VisualWip.Core.WorkItem> RunGetWork(TfsWorkItemWorkProvider workItemWorkProvider);
		protected abstract int RunGetWorkCount(TfsWorkItemWorkProvider workItemWorkProvider);

		public Collection<VisualWip.Core.WorkItem> GetWork(TfsWorkItemWorkProvider workItemWorkProvider) {
			// This read sits outside the try, so a failed connection or lookup reaches the caller.
			RefreshQueryTextIfEmpty(workItemWorkProvider);

			try {
				return RunGetWork(workItemWorkProvider);
			} catch (Exception e) {
                // A failure becomes a single ErrorWorkItem whose title is the exception type name
                // and whose description is its message.
                return new Collection<VisualWip.Core.WorkItem> { new ErrorWorkItem { Id = "Error when getting work", Title = e.GetType().Name, Description = e.Message } };
			}
		}

		public int GetWorkCount(TfsWorkItemWorkProvider workItemWorkProvider) {
			RefreshQueryTextIfEmpty(workItemWorkProvider);

			try {
				return RunGetWorkCount(workItemWorkProvider);
			} catch {
				return 0;
			}
		}

		private void RefreshQueryTextIfEmpty(TfsWorkItemWorkProvider workItemWorkProvider) {
			if (string.IsNullOrWhiteSpace(QueryText)) {
                QueryText = workItemWorkProvider.WorkItemStore.GetQueryDefinition(QueryId).QueryText;
			}
		}

		public PersistenceTree Persist(string name) {
			var current = new PersistenceTree(name, this);
			current.Add(() => QueryId);
			return current;
		}

		public void Load(PersistenceTree settings) {
			QueryId = settings.Get(() => QueryId);
		}

		public string QueryText { get; set; }
	}
}
