/*
 * Adds up to two work item columns to an application, built from the first saved queries found in
 * the team project's query hierarchy. Load searches depth-first for the first one-hop query and
 * then for the first list query. Each query it finds becomes a column named after the query, with
 * size "Large" and a work-in-progress limit of 2. Save does nothing, and CanSave reports false.
 */
using VisualWip.Core;
using VisualWip.Core.Columns;
using Microsoft.Practices.Unity;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.TFS2010Providers.QueryModel;

namespace VisualWip.TFS2010Providers
{
    public class FirstTreeAndListQuerySettingsProvider : ISettingsProvider
    {
        readonly IUnityContainer _container;
        public FirstTreeAndListQuerySettingsProvider(IUnityContainer container)
        {
            _container = container;
        }
        /// <summary>
        /// Save has an empty body, so this provider only adds columns on load and writes nothing
        /// back.
        /// </summary>
        public bool CanSave { get { return false; } }

        public bool CanLoad { get { return true; } }

        public void Save(Core.Application application)
        {
        }

        public void Load(Core.Application application)
        {
            // The work provider is resolved from the container on each Load call; its TeamProject
            // supplies the query hierarchy that is searched below.
            var workItemProvider = _container.Resolve<TfsWorkItemWorkProvider>();
            
            // The one-hop column is added before the list column, so they appear in that order
            // when both exist; when neither exists, no column is added.
            var firstQuery = GetFirstQuery(workItemProvider, QueryType.OneHop);
            if (firstQuery != null)
            {
                CreateColumn(workItemProvider, firstQuery, application, "Large", 2);
            } 

            var firstListQuery = GetFirstQuery(workItemProvider, QueryType.List);
            if (firstListQuery != null)
            {
                CreateColumn(workItemProvider, firstListQuery, application, "Large", 2);
            }
        }

        private void CreateColumn(TfsWorkItemWorkProvider workItemProvider, QueryDefinition firstQuery, Core.Application application, string sizeName, int workInProgressLimit)
        {
            // An Invalid query type adds no column.
            if(firstQuery.QueryType == QueryType.Invalid)
                return;
            WorkItemQueryBase firstQueryBase;
            // OneHop and Tree both get a hierarchical query, and any other type, such as List,
            // gets a flat list query.
            if (firstQuery.QueryType == QueryType.OneHop || firstQuery.QueryType == QueryType.Tree )
                firstQueryBase = new WorkItemHierarchicalQuery(workItemProvider);
            else
                firstQueryBase = new WorkItemListQuery(workItemProvider);

            firstQueryBase.QueryId = firstQuery.Id;
            var workItemSingleQuerySetting = new WorkItemSingleQuerySetting
            {
                Availibility = true,
                ColumnName = firstQuery.Name,
                Window = application.MainWindow,
                WorkItemSize = new WorkItemSize(sizeName),
                WorkInProgressLimit = workInProgressLimit,
                FirstQuery = firstQueryBase,
            };
            application.AddColumn(new WorkItemSingleColumn(workItemSingleQuerySetting, workItemProvider));
        }

        private QueryDefinition GetFirstQuery(TfsWorkItemWorkProvider workItemProvider, QueryType queryType )
        {
            // Top-level items are searched in hierarchy order and the first match wins; null means
            // no query of that type exists anywhere in the hierarchy.
            foreach (var item in workItemProvider.TeamProject.QueryHierarchy)
            {
                var queryDefinition = GetFirstQueryDefinition(item, queryType);
                if (queryDefinition != null)
                {
                    return queryDefinition;
                }
            }
            return null;
        }

        private QueryDefinition GetFirstQueryDefinition(QueryItem item, QueryType queryType)
        {
            // Each folder's contents, including nested folders, are searched completely before its
            // next sibling is tried; an empty folder yields null.
            if (item is QueryFolder)
            {
                foreach (var queryItem in (QueryFolder)item)
                {
                    var queryDefinition = GetFirstQueryDefinition(queryItem, queryType);
                    if (queryDefinition != null)
                    {
                        return queryDefinition;
                    }
                }
            }
            else if (item is QueryDefinition && (item as QueryDefinition).QueryType == queryType)
            {
                return item as QueryDefinition;
            }
            return null;
        }

    }
}
