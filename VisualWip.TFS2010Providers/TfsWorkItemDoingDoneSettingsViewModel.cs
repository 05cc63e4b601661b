/*
 * Settings view model for a doing-done column. All query selection behavior comes from the
 * dual-query base, bound to WorkItemDoingDoneColumnSetting, and this class only supplies the
 * window title.
 */
using VisualWip.Core;

namespace VisualWip.TFS2010Providers {
	public class TfsWorkItemDoingDoneSettingsViewModel : TfsWorkItemDualQuerySettingsViewModelBase<WorkItemDoingDoneColumnSetting> {
		public TfsWorkItemDoingDoneSettingsViewModel(Application application, WorkItemDoingDoneColumnSetting settings, TfsWorkItemWorkProvider workItemWorkProvider, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider) : base(application, settings, workItemWorkProvider, workItemSizeProvider, columnTypeProvider) {
		}

		public override string SettingsWindowName
		{
			get { return "Doing done column"; }
		}
	}
}
