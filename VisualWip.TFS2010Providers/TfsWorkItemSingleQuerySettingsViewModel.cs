/*
 * Lets the user pick the one saved query that feeds a column. The base constructor calls Init, so
 * the query tree is built during construction, and only when the provider is already connected.
 * Property changes of the tree's items then go to QueryItemPropertyChanged, which turns a selected
 * query definition into the column's name and its first query.
 */
using System.ComponentModel;
using VisualWip.Core;

namespace VisualWip.TFS2010Providers {
	/// <summary>
	/// Settings screen for a column fed by one saved query, picked from the team project's tree.
	/// </summary>
	public class TfsWorkItemSingleQuerySettingsViewModel : TfsWorkQuerySettingsViewModelBase<WorkItemSingleQuerySetting> {
		public TfsWorkItemSingleQuerySettingsViewModel(Application application, WorkItemSingleQuerySetting settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings, workItemWorkProvider, workItemSizeProvider, columnTypeProvider) {
		}

		public override string SettingsWindowName
		{
			get { return "Tfs single query column settings"; }
		}

		public QueryFolderViewModel Queries { get; protected set; }
		public QueryDefinitionViewModel SelectedQuery { get; set; }

		protected override void Init() {
			base.Init();
			// Without a connection Queries stays null, so there is no tree to show.
			if (WorkItemWorkProvider.IsConnected) {
				Queries = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
				Attach(Queries.Children, Settings.FirstQuery as WorkItemQueryBase, QueryItemPropertyChanged);
			}
		}

		private void QueryItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (!((QueryItemViewModel)sender).IsSelected) {
				return;
			}

			// A selected folder gives null here: SelectedQuery is cleared but the stored first
			// query is left as it was.
			SelectedQuery = sender as QueryDefinitionViewModel;
			if (SelectedQuery == null) {
				return;
			}

			SetColumnName(SelectedQuery);

			Settings.FirstQuery = CreateWorkItemQuery(SelectedQuery);
		}
	}
}
