/*
 * Abstracts a modal settings dialog: its data context, result and display.
 */
namespace VisualWip.PresentationModel
{
    public interface ISettingsWindow
    {
        object DataContext { get; set; }

        bool? DialogResult { get; }

        bool? ShowDialog();
    }
}
