namespace VisualWip.TFS2010Providers.Views
{
    /// <summary>
    /// Interaction logic for TfsWorkItemDualQuerySettingsView.xaml
    /// </summary>
    public partial class TfsWorkItemDualQuerySettingsView
	{
		/// <summary>
		/// The bindings expect a data context exposing Sizes, ColumnTypes, FirstQueries and
		/// SecondQueries.
		/// </summary>
		public TfsWorkItemDualQuerySettingsView()
		{
			InitializeComponent();
		}
    }
}
