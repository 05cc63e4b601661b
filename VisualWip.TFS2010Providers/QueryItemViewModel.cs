/*
 * Wraps a Team Foundation query hierarchy in a tree of bindable view models. A folder view model
 * builds one child per subfolder or query definition, recursing down and passing itself as each
 * child's parent. Selection changes walk that parent chain to expand ancestors. Both flags raise
 * PropertyChanged on a real change so a bound tree view can react.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core.Utils;

namespace VisualWip.TFS2010Providers {
	public abstract class QueryItemViewModel : INotifyPropertyChanged {
		private readonly QueryItemViewModel _parent;

		protected QueryItemViewModel(QueryItem queryItem, QueryItemViewModel parent) {
			_parent = parent;
			Id = queryItem.Id;
			Name = queryItem.Name;
			Children = new ObservableCollection<QueryItemViewModel>();
		}

		public string Name { get; set; }
		public ObservableCollection<QueryItemViewModel> Children { get; private set; }

		private bool _isExpanded;
		private bool _isSelected;

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (value != _isSelected)
				{
					_isSelected = value;
					ExpandParent();
					PropertyHelper.OnPropertyChanged(this, PropertyChanged, () => IsSelected);
				}
			}
		}

		/// <summary>
		/// Expands this item, then each ancestor that has a parent; the parentless root is left as
		/// it is. For definition D in folder F under root R, D and F expand and R ends the walk.
		/// </summary>
		protected void ExpandParent() {
			if (_parent != null) {
				IsExpanded = true;
				_parent.ExpandParent();
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (value != _isExpanded)
				{
					_isExpanded = value;
					PropertyHelper.OnPropertyChanged(this, PropertyChanged, () => IsExpanded);
				}
			}
		}

		public Guid Id { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;
	}

	public class QueryDefinitionViewModel : QueryItemViewModel {
		public QueryDefinitionViewModel(QueryDefinition queryDefinition, QueryItemViewModel parent) : base(queryDefinition, parent) {
			QueryType = queryDefinition.QueryType.ToString();
		}

		public string QueryType { get; set; }
	}

	public class QueryFolderViewModel : QueryItemViewModel {
		public QueryFolderViewModel(QueryFolder queryFolder, QueryFolderViewModel parent) : base(queryFolder, parent) {
			// Items that are neither folders nor definitions are skipped, and definitions keep an
			// empty Children.
			foreach (var queryItem in queryFolder) {
				if (queryItem is QueryFolder) {
					Children.Add(new QueryFolderViewModel(queryItem as QueryFolder, this));
				} else if (queryItem is QueryDefinition) {
					Children.Add(new QueryDefinitionViewModel(queryItem as QueryDefinition, this));
				}
			}
		}
	}
}
