/*
 * Drives the query-picking part of a column's settings window. Init connects the work item
 * provider and, once connected, builds two independent trees over the same team project query
 * hierarchy, one per query slot. Attach hooks a handler onto each query definition and reselects
 * the stored query. The handler turns each selection into a new list or hierarchical query object
 * and writes it to Settings, naming the column after it when no name is set.
 */
using System.Collections.ObjectModel;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers {
	public abstract partial class TfsWorkQuerySettingsViewModelBase<TSettings> : SettingsViewModelBase<TSettings> where TSettings : WorkItemQuerySettingBase {
		protected TfsWorkItemWorkProvider WorkItemWorkProvider;

		public WorkItemSize Size
		{
			get { return Settings.WorkItemSize; }
			set
			{
				if (value != Settings.WorkItemSize)
				{
					Settings.WorkItemSize = value;
					OnPropertyChanged(this, () => Size);
				}
			}
		}

		public ObservableCollection<WorkItemSize> Sizes { get; private set; }
		public ObservableCollection<ColumnType> ColumnTypes { get; private set; }

		/// <summary>
		/// Connect may show the project picker; if the user cancels, the provider stays
		/// disconnected.
		/// </summary>
		protected virtual void Init() {
			WorkItemWorkProvider.Connect();
		}

		/// <summary>
		/// Folders are only recursed into, and every other item gets the handler. The handler is
		/// attached before IsSelected is set, so preselecting the stored query fires it and
		/// rebuilds the stored query from the view model.
		/// </summary>
		protected void Attach(ObservableCollection<QueryItemViewModel> queryItemViewModels, WorkItemQueryBase selectedQuery, System.ComponentModel.PropertyChangedEventHandler queryItemPropertyChanged) {
			foreach (var queryItemViewModel in queryItemViewModels)  {
				if (queryItemViewModel is QueryFolderViewModel) {
					Attach(queryItemViewModel.Children, selectedQuery, queryItemPropertyChanged);
				} else {
					queryItemViewModel.PropertyChanged += queryItemPropertyChanged;
					// selectedQuery is null when nothing is stored or the stored query is not a
					// WorkItemQueryBase, and then nothing is preselected.
					if (selectedQuery != null && queryItemViewModel.Id == selectedQuery.QueryId) {
						queryItemViewModel.IsSelected = true;
					}
				}
			}
		}

		/// <summary>
		/// QueryType holds the enum name from QueryDefinition.QueryType, so only "List" maps to a
		/// flat query and every other type becomes hierarchical. QueryText stays empty and is read
		/// by QueryId on first use.
		/// </summary>
		protected WorkItemQueryBase CreateWorkItemQuery(QueryDefinitionViewModel queryDefinitionViewModel) {
			if (queryDefinitionViewModel.QueryType == "List") {
				return new WorkItemListQuery { QueryId = queryDefinitionViewModel.Id };
			}
			return new WorkItemHierarchicalQuery { QueryId = queryDefinitionViewModel.Id };
		}

		protected void SetColumnName(QueryDefinitionViewModel queryDefinitionViewModel) {
			// Only a blank name is filled, so the first chosen query names the column and later
			// picks keep that name.
			if (string.IsNullOrWhiteSpace(ColumnName)) {
				ColumnName = queryDefinitionViewModel.Name;
			}
		}
	}

	public abstract class TfsWorkItemDualQuerySettingsViewModelBase<TSettings> : TfsWorkQuerySettingsViewModelBase<TSettings> where TSettings : WorkItemDualQueryColumnSettingBase {
		protected TfsWorkItemDualQuerySettingsViewModelBase(Application application, TSettings settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings, workItemWorkProvider, workItemSizeProvider, columnTypeProvider) {
		}

		public QueryFolderViewModel FirstQueries { get; protected set; }
		public QueryDefinitionViewModel FirstSelectedQuery { get; set; }

		public QueryFolderViewModel SecondQueries { get; protected set; }
		public QueryDefinitionViewModel SecondSelectedQuery { get; set; }

		protected override void Init() {
			base.Init();
			if (WorkItemWorkProvider.IsConnected) {
				// Two separate trees let each slot keep its own selection and expansion state.
				// When the provider is not connected, both stay null.
				FirstQueries = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
				SecondQueries = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
				Attach(FirstQueries.Children, Settings.FirstQuery as WorkItemQueryBase, FirstQueryItemPropertyChanged);
				Attach(SecondQueries.Children, Settings.SecondQuery as WorkItemQueryBase, SecondQueryItemPropertyChanged);
			}
		}

		/// <summary>
		/// Runs on every property change of a query definition, not only selection. A deselected
		/// sender is passed over; a selected one becomes the first query.
		/// </summary>
		private void FirstQueryItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (!((QueryItemViewModel)sender).IsSelected) {
				return;
			}

			FirstSelectedQuery = sender as QueryDefinitionViewModel;
			if (FirstSelectedQuery == null) {
				return;
			}

			SetColumnName(FirstSelectedQuery);

			Settings.FirstQuery = CreateWorkItemQuery(FirstSelectedQuery);
		}

		/// <summary>
		/// Mirrors the first-query handler for the second slot, writing SecondQuery.
		/// </summary>
		private void SecondQueryItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (!((QueryItemViewModel)sender).IsSelected) {
				return;
			}

			SecondSelectedQuery = sender as QueryDefinitionViewModel;
			if (SecondSelectedQuery == null) {
				return;
			}

			SetColumnName(SecondSelectedQuery);

			Settings.SecondQuery = CreateWorkItemQuery(SecondSelectedQuery);
		}
	}
}
