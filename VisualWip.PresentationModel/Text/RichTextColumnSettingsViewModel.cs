/*
 * Settings dialog view model for a rich text column, titled Text column settings, that exposes the
 * document for editing. Document writes go straight to the settings and raise no notification
 * here.
 */
namespace VisualWip.PresentationModel.Text
{
    using Core;

    public class RichTextColumnSettingsViewModel : SettingsViewModelBase<RichTextColumnSettings>
    {
        public RichTextColumnSettingsViewModel(Application application, RichTextColumnSettings settings) : base(application, settings)
        {
        }

        public override string SettingsWindowName
        {
            get { return "Text column settings"; }
        }

        public string Document
        {
            get { return Settings.Document; }
            set { Settings.Document = value; }
        }
    }
}
