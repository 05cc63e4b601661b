namespace VisualWip.TFS2010Providers.Views
{
    /// <summary>
    /// Interaction logic for TfsWorkItemSingleQuerySettingsView.xaml
    /// </summary>
    public partial class TfsWorkItemSingleQuerySettingsView
	{
		/// <summary>
		/// The bindings expect a data context exposing Sizes, ColumnTypes and Queries.
		/// </summary>
		public TfsWorkItemSingleQuerySettingsView()
		{
			InitializeComponent();
		}
    }
}
