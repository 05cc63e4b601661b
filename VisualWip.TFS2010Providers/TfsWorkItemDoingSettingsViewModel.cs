/*
 * Settings view model for a doing column. All query selection behavior comes from the dual-query
 * base, bound to WorkItemDoingColumnSetting, and this class only supplies the window title.
 */
using VisualWip.Core;

namespace VisualWip.TFS2010Providers {
	public class TfsWorkItemDoingSettingsViewModel : TfsWorkItemDualQuerySettingsViewModelBase<WorkItemDoingColumnSetting>  {
		public TfsWorkItemDoingSettingsViewModel(Application application, WorkItemDoingColumnSetting settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings, workItemWorkProvider, workItemSizeProvider, columnTypeProvider) {
		}

		public override string SettingsWindowName
		{
			get { return "Doing column"; }
		}
	}
}
