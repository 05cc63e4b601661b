/*
 * Settings dialog view model for a web browser column that exposes its URI as text.
 */
namespace VisualWip.PresentationModel.Uri
{
    using Core;

    public class UriColumnSettingsViewModel : SettingsViewModelBase<WebBrowserSettings>
    {
        public UriColumnSettingsViewModel(Application application, WebBrowserSettings settings) : base(application, settings)
        {
        }

        public override string SettingsWindowName
        {
            get { return "Uri column settings"; }
        }

        public string Uri
        {
            // A missing URI shows as an empty string.
            get { return (Settings.Uri != null) ? Settings.Uri.ToString() : string.Empty; }
            set
            {
                if (value != Uri)
                {
                    // Blank or whitespace input is ignored and the stored URI is kept. Other text
                    // goes through the System.Uri constructor, so a relative string such as
                    // "example" throws UriFormatException.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        Settings.Uri = new System.Uri(value);
                        OnPropertyChanged(this, () => Uri);
                    }
                }
            }
        }
    }
}
