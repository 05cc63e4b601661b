/*
 * Seeds an application with starting columns from a team project's saved work item queries and
 * cannot save anything back. Load searches the query hierarchy depth-first for the first tree
 * query and then for the first list query. For each one found it adds a single-query column named
 * after the query, sized "Large", with a work in progress limit of 2, in window 0. A project with
 * neither kind of query gets no columns.
 */
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core;
using VisualWip.Core.Columns;

namespace VisualWip.TFS2010Providers
{
	public class FirstTreeAndListQueryPersistanceProvider : IPersistanceProvider
	{
		private readonly TfsWorkItemWorkProvider _tfsWorkItemWorkProvider;

		public FirstTreeAndListQueryPersistanceProvider(TfsWorkItemWorkProvider tfsWorkItemWorkProvider)
		{
			_tfsWorkItemWorkProvider = tfsWorkItemWorkProvider;
		}

		/// <summary>
		/// Only loading is offered, so Persist below is left empty.
		/// </summary>
		public bool CanPersist { get { return false; } }
		public bool CanLoad { get { return true; } }

		public void Persist(Application application)
		{
		}

		public void Load(Core.Application application)
		{
			QueryDefinition firstTreeQuery = GetFirstQuery(_tfsWorkItemWorkProvider, QueryType.Tree);
			if (firstTreeQuery != null)
				CreateColumn(_tfsWorkItemWorkProvider, firstTreeQuery, application, "Large", 2);

			QueryDefinition firstListQuery = GetFirstQuery(_tfsWorkItemWorkProvider, QueryType.List);
			if (firstListQuery != null)
				CreateColumn(_tfsWorkItemWorkProvider, firstListQuery, application, "Large", 2);
		}

		private void CreateColumn(TfsWorkItemWorkProvider workItemProvider, QueryDefinition firstQuery, Core.Application application, string sizeName, int workInProgressLimit)
		{
			if (firstQuery.QueryType == QueryType.Invalid)
				return;

			WorkItemQueryBase query;
			// One-hop definitions share the hierarchical query object with tree definitions, and
			// every other valid type becomes a list query.
			if (firstQuery.QueryType == QueryType.Tree || firstQuery.QueryType == QueryType.OneHop)
				query = new WorkItemHierarchicalQuery();
			else
				query = new WorkItemListQuery();

			query.QueryId = firstQuery.Id;
			var settings = new WorkItemSingleQuerySetting
			                  	{
			                  		Availibility = true,
			                  		ColumnName = firstQuery.Name,
			                  		WindowNumber = 0,
			                  		WorkItemSize = new WorkItemSize { Name = sizeName },
			                  		WorkInProgressLimit = workInProgressLimit,
			                  		FirstQuery = query
			                  	};

			application.AddColumn(new WorkItemSingleColumn(workItemProvider) { Settings = settings }, true);
		}

		private QueryDefinition GetFirstQuery(TfsWorkItemWorkProvider workItemProvider, QueryType queryType)
		{
			foreach (QueryItem item in workItemProvider.TeamProject.QueryHierarchy)
			{
				QueryDefinition definition = GetFirstQueryDefinition(item, queryType);
				if (definition != null)
					return definition;
			}
			return null;
		}

		/// <summary>
		/// Searches depth-first, checking each node before the ones after it, and returns null when
		/// no definition of the requested type exists. A folder's contents are searched fully
		/// before its later siblings, so a tree query nested in the first folder wins over one in a
		/// later top-level folder.
		/// </summary>
		private QueryDefinition GetFirstQueryDefinition(QueryItem item, QueryType queryType)
		{
			if (item is QueryFolder)
			{
				foreach (QueryItem query in (QueryFolder)item)
				{
					QueryDefinition definition = GetFirstQueryDefinition(query, queryType);
					if (definition != null)
						return definition;
				}
			}
			else if (item is QueryDefinition)
			{
				if (((QueryDefinition)item).QueryType == queryType)
					return item as QueryDefinition;
			}
			return null;
		}
	}
}
