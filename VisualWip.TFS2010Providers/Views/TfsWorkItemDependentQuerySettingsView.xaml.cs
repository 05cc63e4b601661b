/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout when constructed.
 */
using System.Windows.Controls;

namespace VisualWip.TFS2010Providers.Views
{
	/// <summary>
	/// Interaction logic for TfsWorkItemDependentQuerySettingsView.xaml
	/// </summary>
	public partial class TfsWorkItemDependentQuerySettingsView : UserControl
	{
		public TfsWorkItemDependentQuerySettingsView()
		{
			InitializeComponent();
		}
	}
}
