/*
 * Settings view model for a done column. All query selection behavior comes from the dual-query
 * base, bound to WorkItemDoneColumnSetting, and this class only supplies the window title.
 */
using VisualWip.Core;

namespace VisualWip.TFS2010Providers {
	public class TfsWorkItemDoneSettingsViewModel : TfsWorkItemDualQuerySettingsViewModelBase<WorkItemDoneColumnSetting> {
		public TfsWorkItemDoneSettingsViewModel(Application application, WorkItemDoneColumnSetting settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings, workItemWorkProvider, workItemSizeProvider, columnTypeProvider) {
		}

		public override string SettingsWindowName
		{
			get { return "Done column"; }
		}
	}
}
