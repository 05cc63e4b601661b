/*
 * Fills a ribbon group named TFS 2010 with five labelled entries, each holding a command that asks
 * the column builder for one pair of settings type and column type. The list stays empty until
 * Init runs. Init clears the list first, so a second call rebuilds the five entries instead of
 * adding five more.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers {
	/// <summary>
	/// The ribbon group of the TFS 2010 columns: one entry a column kind, each building its column.
	/// </summary>
	public class TfsWorkItemProviderViewModel : IWorkItemProviderViewModel {
		private readonly IColumnBuilder _columnBuilder;

		public TfsWorkItemProviderViewModel(IColumnBuilder columnBuilder) {
			_columnBuilder = columnBuilder;
			// Never null, so a view can bind to the collection before Init fills it.
			InteractionItems = new ObservableCollection<object>();
		}

		public string HeaderName
		{
			get { return "TFS 2010"; }
		}

		public ObservableCollection<object> InteractionItems { get; private set; }

		public void Init() {
			InteractionItems.Clear();
			// The command's parameter is ignored. Build takes the settings type first and the
			// column type second, and the column builder tests show it adds the column only when
			// its settings dialog answers OK.
			InteractionItems.Add(new ColumnInteractionViewModel("Query", new RelayCommand(param => _columnBuilder.Build<WorkItemSingleQuerySetting, WorkItemSingleColumn>())));
			InteractionItems.Add(new ColumnInteractionViewModel("Doing", new RelayCommand(param => _columnBuilder.Build<WorkItemDoingColumnSetting, WorkItemDoingColumn>())));
			InteractionItems.Add(new ColumnInteractionViewModel("Done", new RelayCommand(param => _columnBuilder.Build<WorkItemDoneColumnSetting, WorkItemDoneColumn>())));
			InteractionItems.Add(new ColumnInteractionViewModel("Doing done", new RelayCommand(param => _columnBuilder.Build<WorkItemDoingDoneColumnSetting, WorkItemDoingDoneColumn>())));
			InteractionItems.Add(new ColumnInteractionViewModel("WIP group", new RelayCommand(param => _columnBuilder.Build<WorkInProgressGroupSettings, WorkInProgressGroupColumn>())));
		}
	}

	/// <summary>
	/// A ribbon button: its label and what it does.
	/// </summary>
	public class ColumnInteractionViewModel {
		public ColumnInteractionViewModel(string label, ICommand command) {
			Label = label;
			Command = command;
		}

		public string Label { get; private set; }
		public ICommand Command { get; private set; }
	}
}
