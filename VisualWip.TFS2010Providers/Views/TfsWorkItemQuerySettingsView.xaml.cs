using System.Windows.Controls;

namespace VisualWip.TFS2010Providers.Views
{
	/// <summary>
	/// Interaction logic for TfsWorkItemQuerySettingsView.xaml
	/// </summary>
	public partial class TfsWorkItemQuerySettingsView : UserControl
	{
		/// <summary>
		/// The view uses the settings view model as its DataContext.
		/// </summary>
		public TfsWorkItemQuerySettingsView()
		{
			InitializeComponent();
		}
	}
}
