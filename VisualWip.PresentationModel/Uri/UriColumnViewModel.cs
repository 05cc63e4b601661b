/*
 * Adds Uri, read from the UriColumn's settings, to the common column view model; _uriColumn keeps
 * the typed column so Settings gives WebBrowserSettings without a cast.
 */
namespace VisualWip.PresentationModel.Uri
{
    using System.ComponentModel;
    using Core;
    using Core.Columns;

    /// <summary>
    /// A column that shows the web page at its settings' address.
    /// </summary>
    public class UriColumnViewModel : ColumnViewModelBase
    {
        private readonly UriColumn _uriColumn;

        public UriColumnViewModel(Application application, UriColumn column, IColumnBuilder columnBuilder)
            : base(application, column, columnBuilder)
        {
            _uriColumn = column;
        }

        public System.Uri Uri
        {
            get { return _uriColumn.Settings.Uri; }
        }

        protected override void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.SettingsPropertyChanged(sender, e);
            // Raises Uri when the settings report a change named Uri.
            BubbleOnPropertyChanged(e, this, () => Uri);
        }
    }
}
