/*
 * Settings view model for a column fed by one work item query. When the provider is connected,
 * Init builds a tree of the team project's queries and attaches a handler to its items. Selecting
 * a query definition in that tree renames the column and replaces its FirstQuery. The column's
 * Availibility is exposed as AvailableChecked, and the display-fields-only option is read from the
 * stored query at Init and written back to it by the change hook.
 */
namespace VisualWip.TFS2010Providers
{
    using System.ComponentModel;
    using Microsoft.TeamFoundation.WorkItemTracking.Client;
    using VisualWip.Common;
    using VisualWip.Core;
    using VisualWip.Core.Columns;
    using VisualWip.Core.Interfaces;

    public class TfsWorkSingleQuerySettingsViewModel : TfsWorkQuerySettingsViewModelBase<WorkSingleColumn>
    {
        public TfsWorkSingleQuerySettingsViewModel(Application application, WorkSingleColumn setting, IWorkItemProviderFactory workItemProviderFactory, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider)
            : base(application, setting, workItemProviderFactory, workItemSizeProvider, columnTypeProvider)
        {
            // This goes through the setter, which compares against Column.Availibility. The column
            // already holds this value, so no write or change notification happens here.
            AvailableChecked = setting.Availibility;
        }

        public override string SettingsWindowName
        {
            get
            {
                return "Tfs single query column settings";
            }
        }

        /// <summary>
        /// Gets or sets the query items for this provider.
        /// </summary>
        /// <value>The query items.</value>
        public QueryFolderViewModel Querys { get; protected set; }

        /// <summary>
        /// Gets or sets the selected query.
        /// </summary>
        /// <value>The selected query.</value>
        public QueryDefinitionViewModel SelectedQuery { get; set; }

        public bool AvailableChecked
        {
            get
            {
                return Column.Availibility;
            }

            set
            {
                // Writing and notifying only on a real change keeps a repeated value from raising
                // PropertyChanged.
                if (value != Column.Availibility)
                {
                    Column.Availibility = value;
                    OnPropertyChanged(this, () => AvailableChecked);
                }
            }
        }

        protected override void Init()
        {
            base.Init();
            // When the provider is not connected, Querys is left unassigned here and no handlers
            // are attached.
            if (WorkItemWorkProvider.IsConnected)
            {
                Querys = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
                WorkItemQueryBase firstQuery = Column.FirstQuery as WorkItemQueryBase;
                Attach(Querys.Children, firstQuery, QueryItemPropertyChanged);
                // Only a stored true is copied. A false stored value leaves
                // DownloadDisplayFieldsOnly as the base set it.
                if (firstQuery != null && firstQuery.DownloadDisplayFieldsOnly)
                {
                    DownloadDisplayFieldsOnly = true;
                }
            }
        }

        private void QueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!((QueryItemViewModel)sender).IsSelected)
            {
                return;
            }

            SelectedQuery = sender as QueryDefinitionViewModel;
            if (SelectedQuery == null)
            {
                return;
            }

            SetColumnName(SelectedQuery);
            Column.FirstQuery = CreateWorkItemQuery(SelectedQuery);
        }

        protected override void DownloadDisplayFieldsOnlyHasChanged()
        {
            var firstQuery = Column.FirstQuery as WorkItemQueryBase;
            if (firstQuery != null)
            {
                firstQuery.DownloadDisplayFieldsOnly = DownloadDisplayFieldsOnly;
            }
        }
    }
}
