namespace VisualWip.TFS2010Providers
{
    using System.ComponentModel;
    using Microsoft.TeamFoundation.WorkItemTracking.Client;
    using VisualWip.Common;
    using VisualWip.Core;
    using VisualWip.Core.Columns;
    using VisualWip.Core.Interfaces;

    /// <summary>
    /// Settings view model for a column fed by two saved queries, each picked from its own copy of
    /// the query tree.
    /// </summary>
    public abstract class TfsWorkDualQuerySettingsViewModelBase<TColumn> : TfsWorkQuerySettingsViewModelBase<TColumn>
        where TColumn : WorkDualQueryColumnBase
    {
        protected TfsWorkDualQuerySettingsViewModelBase(Application application, TColumn column, IWorkItemProviderFactory workItemProviderFactory, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider)
            : base(application, column, workItemProviderFactory, workItemSizeProvider, columnTypeProvider)
        {
        }

        /// <summary>
        /// Gets or sets the first queries.
        /// </summary>
        /// <value>The first queries.</value>
        public QueryFolderViewModel FirstQueries { get; protected set; }

        /// <summary>
        /// Gets or sets the selected first query.
        /// </summary>
        /// <value>The selected first query.</value>
        public QueryDefinitionViewModel FirstSelectedQuery { get; set; }

        /// <summary>
        /// Gets or sets the second queries.
        /// </summary>
        /// <value>The second queries.</value>
        public QueryFolderViewModel SecondQueries { get; protected set; }

        /// <summary>
        /// Gets or sets the selected second query.
        /// </summary>
        /// <value>The selected second query.</value>
        public QueryDefinitionViewModel SecondSelectedQuery { get; set; }

        /// <summary>
        /// When the provider is not connected the query trees stay null, so bindings to them show
        /// nothing.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            if (WorkItemWorkProvider.IsConnected)
            {
                // Two separate trees are built from the same hierarchy so that selecting a query
                // in one does not mark it selected in the other.
                FirstQueries = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
                SecondQueries = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
                WorkItemQueryBase firstQuery = Column.FirstQuery as WorkItemQueryBase;
                WorkItemQueryBase secondQuery = Column.SecondQuery as WorkItemQueryBase;
                // The handler passed here decides which column query a selection in this tree
                // replaces.
                Attach(FirstQueries.Children, firstQuery, FirstQueryItemPropertyChanged);
                Attach(SecondQueries.Children, secondQuery, SecondQueryItemPropertyChanged);

                // The flag is turned on if either saved query downloads display fields only; it is
                // never turned off here, so it stays at whatever the base set when neither query
                // has it.
                if (firstQuery != null && firstQuery.DownloadDisplayFieldsOnly)
                {
                    DownloadDisplayFieldsOnly = true;
                }

                if (secondQuery != null && secondQuery.DownloadDisplayFieldsOnly)
                {
                    DownloadDisplayFieldsOnly = true;
                }
            }
        }

        private void FirstQueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on a tree item arrives here; a deselected item is passed over,
            // and folders fail the cast and leave the selection null without touching the column.
            if (!((QueryItemViewModel)sender).IsSelected)
            {
                return;
            }

            FirstSelectedQuery = sender as QueryDefinitionViewModel;
            if (FirstSelectedQuery == null)
            {
                return;
            }

            SetColumnName(FirstSelectedQuery);
            // Selecting a query replaces the column's first query with a new one, and the column
            // is renamed after the latest pick in either tree.
            Column.FirstQuery = CreateWorkItemQuery(FirstSelectedQuery);
        }

        private void SecondQueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!((QueryItemViewModel)sender).IsSelected)
            {
                return;
            }

            SecondSelectedQuery = sender as QueryDefinitionViewModel;
            if (SecondSelectedQuery == null)
            {
                return;
            }

            SetColumnName(SecondSelectedQuery);
            Column.SecondQuery = CreateWorkItemQuery(SecondSelectedQuery);
        }
    }
}
