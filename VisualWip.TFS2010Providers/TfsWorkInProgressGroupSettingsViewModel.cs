using VisualWip.Core;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers {
	/// <summary>
	/// Settings screen of a work-in-progress group: its name and window.
	/// </summary>
	public class TfsWorkInProgressGroupSettingsViewModel : SettingsViewModelBase<WorkInProgressGroupSettings> {
		public TfsWorkInProgressGroupSettingsViewModel(Application application, WorkInProgressGroupSettings settings) : base(application, settings) {
		}

		public override string SettingsWindowName
		{
			get { return "Work in progress group settings"; }
		}
	}
}
