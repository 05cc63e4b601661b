/*
 * View models behind the settings windows for columns driven by one query or by a main and a
 * dependent query. The shared base copies the available sizes, gives a setting with no size the
 * first size, and exposes the limit and size by writing straight through to the setting with
 * change notification. Each derived view model builds a node tree from the project's query
 * hierarchy, wires a handler to each non-folder node and preselects the saved query. Selecting a
 * query then stores a new query object on the setting and names the column if it has no name yet.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers
{
	public abstract class TfsWorkItemQuerySettingsViewModelBase : SettingsViewModelBase
	{
		protected VisualWip.Core.WorkItemQuerySettingBase Setting;
		protected TfsWorkItemWorkProvider WorkItemWorkProvider;

		/// <summary>
		/// When the setting has no size, the size provider must return at least one size, because
		/// First throws on an empty sequence. Init runs after Setting and WorkItemWorkProvider are
		/// assigned, because the overrides read both, and it runs before any derived constructor
		/// body.
		/// </summary>
		protected TfsWorkItemQuerySettingsViewModelBase(Core.Application application, WorkItemQuerySettingBase setting, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider) : base(application, setting)
		{
			Setting = setting;
			Sizes = new ObservableCollection<WorkItemSize>(workItemSizeProvider.GetSizes());
			if (Setting.WorkItemSize == null)
			{
				Size = Sizes.First();
			}
			WorkItemWorkProvider = workItemWorkProvider;
			Init();
		}

		public int WorkInProgressLimit
		{
			get { return Setting.WorkInProgressLimit; }
			set
			{
				if (value != Setting.WorkInProgressLimit)
				{
					Setting.WorkInProgressLimit = value;
					OnPropertyChanged(this, () => WorkInProgressLimit);
				}
			}
		}

		public WorkItemSize Size
		{
			get { return Setting.WorkItemSize; }
			set
			{
				if (value != Setting.WorkItemSize)
				{
					Setting.WorkItemSize = value;
					OnPropertyChanged(this, () => Size);
				}
			}
		}

		public ObservableCollection<WorkItemSize> Sizes { get; private set; }

		protected virtual void Init()
		{
		}

		/// <summary>
		/// Walks the node tree recursively. Folders are only descended into, while every other node
		/// gets the handler and is marked selected when its Id equals the saved query's QueryId. A
		/// null saved query preselects nothing. The handler is attached before IsSelected is set,
		/// so any notification from that assignment reaches it.
		/// </summary>
		protected void Attach(ObservableCollection<QueryItemViewModel> queryItemViewModels, WorkItemQueryBase selectedQuery, PropertyChangedEventHandler queryItemPropertyChanged)
		{
			foreach (QueryItemViewModel queryItemViewModel in queryItemViewModels)
			{
				if (queryItemViewModel is QueryFolderViewModel)
				{
					Attach(queryItemViewModel.Children, selectedQuery, queryItemPropertyChanged);
					continue;
				}
				queryItemViewModel.PropertyChanged += queryItemPropertyChanged;
				if (selectedQuery != null && queryItemViewModel.Id == selectedQuery.QueryId)
				{
					queryItemViewModel.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Only the exact type string "List" yields a list query, and any other type string gets a
		/// hierarchical query.
		/// </summary>
		protected WorkItemQueryBase CreateWorkItemQuery(QueryDefinitionViewModel queryDefinitionViewModel)
		{
			if (queryDefinitionViewModel.QueryType == "List")
			{
				return new WorkItemListQuery { QueryId = queryDefinitionViewModel.Id };
			}
			return new WorkItemHierarchicalQuery { QueryId = queryDefinitionViewModel.Id };
		}

		/// <summary>
		/// Only a null, empty or whitespace name is replaced, so a name the user typed, or one set
		/// by an earlier selection, is kept.
		/// </summary>
		protected void SetColumnName(QueryDefinitionViewModel queryDefinitionViewModel)
		{
			if (String.IsNullOrWhiteSpace(ColumnName))
			{
				ColumnName = queryDefinitionViewModel.Name;
			}
		}
	}

	public class TfsWorkItemQuerySettingsDependentQueryViewModel : TfsWorkItemQuerySettingsViewModelBase
	{
		public TfsWorkItemQuerySettingsDependentQueryViewModel(Core.Application application, WorkItemDependentQuerySetting setting, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider) : base(application, setting, workItemWorkProvider, workItemSizeProvider)
		{
			DependetChecked = setting.IsDependentQuery;
		}

		public bool DependetChecked
		{
			get { return ((WorkItemDependentQuerySetting)Setting).IsDependentQuery; }
			set
			{
				if (value != ((WorkItemDependentQuerySetting)Setting).IsDependentQuery)
				{
					((WorkItemDependentQuerySetting)Setting).IsDependentQuery = value;
					OnPropertyChanged(this, () => DependetChecked);
				}
			}
		}

		public QueryFolderViewModel Querys { get; protected set; }

		public QueryDefinitionViewModel SelectedQuery { get; set; }

		public QueryFolderViewModel DependentQuerys { get; protected set; }

		public QueryDefinitionViewModel SelectedDependentQuery { get; set; }

		/// <summary>
		/// Two separate trees are built from the same hierarchy so that the main and dependent
		/// queries can be picked independently. Each tree preselects its own saved query and feeds
		/// its own handler.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			Querys = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
			Attach(Querys.Children, (WorkItemQueryBase)((WorkItemDependentQuerySetting)Setting).FirstQuery, QueryItemPropertyChanged);

			DependentQuerys = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
			Attach(DependentQuerys.Children, (WorkItemQueryBase)((WorkItemDependentQuerySetting)Setting).SecondQuery, DependentQueryItemPropertyChanged);
		}

		/// <summary>
		/// Runs for any property change on a query node, but only a change while the node is
		/// selected counts, and senders that are not query definitions are ignored. For example,
		/// selecting "Active Bugs" while the column name is blank sets the name to "Active Bugs"
		/// and replaces FirstQuery.
		/// </summary>
		private void QueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!((QueryItemViewModel)sender).IsSelected)
				return;
			SelectedQuery = sender as QueryDefinitionViewModel;
			if (SelectedQuery == null)
				return;
			SetColumnName(SelectedQuery);
			((WorkItemDependentQuerySetting)Setting).FirstQuery = CreateWorkItemQuery(SelectedQuery);
		}

		private void DependentQueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!((QueryItemViewModel)sender).IsSelected)
				return;
			SelectedDependentQuery = sender as QueryDefinitionViewModel;
			if (SelectedDependentQuery == null)
				return;
			// Because the name is filled only when blank, picking the dependent query first names
			// the column after it, and a later pick of the main query leaves that name.
			SetColumnName(SelectedDependentQuery);
			((WorkItemDependentQuerySetting)Setting).SecondQuery = CreateWorkItemQuery(SelectedDependentQuery);
		}

		public override string SettingsWindowName
		{
			get { return "Tfs Dependent query column settings"; }
		}
	}

	public class TfsWorkItemQuerySettingsViewModel : TfsWorkItemQuerySettingsViewModelBase
	{
		public TfsWorkItemQuerySettingsViewModel(Core.Application application, WorkItemSingleQuerySetting setting, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider) : base(application, setting, workItemWorkProvider, workItemSizeProvider)
		{
			AvailableChecked = setting.Availibility;
		}

		public override string SettingsWindowName
		{
			get { return "Tfs single query column settings"; }
		}

		public QueryFolderViewModel Querys { get; protected set; }

		public QueryDefinitionViewModel SelectedQuery { get; set; }

		public bool AvailableChecked
		{
			get { return ((WorkItemSingleQuerySetting)Setting).Availibility; }
			set
			{
				if (value != ((WorkItemSingleQuerySetting)Setting).Availibility)
				{
					((WorkItemSingleQuerySetting)Setting).Availibility = value;
					OnPropertyChanged(this, () => AvailableChecked);
				}
			}
		}

		protected override void Init()
		{
			base.Init();
			Querys = new QueryFolderViewModel(WorkItemWorkProvider.TeamProject.QueryHierarchy, null);
			Attach(Querys.Children, (WorkItemQueryBase)((WorkItemSingleQuerySetting)Setting).FirstQuery, QueryItemPropertyChanged);
		}

		/// <summary>
		/// Handles selection the same way as the dependent view model, but only ever replaces
		/// FirstQuery.
		/// </summary>
		private void QueryItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!((QueryItemViewModel)sender).IsSelected)
				return;
			SelectedQuery = sender as QueryDefinitionViewModel;
			if (SelectedQuery == null)
				return;
			SetColumnName(SelectedQuery);
			((WorkItemSingleQuerySetting)Setting).FirstQuery = CreateWorkItemQuery(SelectedQuery);
		}
	}
}
