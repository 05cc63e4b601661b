using System.Collections.ObjectModel;
using System.Linq;
using VisualWip.Core;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers {
	/// <summary>
	/// Settings screen of a column of work items: its size and column type, then the query trees
	/// that Init builds once connected.
	/// </summary>
	public abstract partial class TfsWorkQuerySettingsViewModelBase<TSettings> {
		protected TfsWorkQuerySettingsViewModelBase(Application application, TSettings settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings) {
			WorkItemWorkProvider = workItemWorkProvider;
			Sizes = new ObservableCollection<WorkItemSize>(workItemSizeProvider.GetSizes());
			ColumnTypes = new ObservableCollection<ColumnType>(columnTypeProvider.GetColumnTypes());
			// A new setting has no size yet, and its work items are shown in the first size.
			if (Settings.WorkItemSize == null) {
				Size = Sizes.First();
			}
			Init();
		}

		public ColumnType ColumnType
		{
			get { return Settings.ColumnType; }
			set
			{
				if (value != Settings.ColumnType)
				{
					Settings.ColumnType = value;
					OnPropertyChanged(this, () => ColumnType);
				}
			}
		}
	}
}
