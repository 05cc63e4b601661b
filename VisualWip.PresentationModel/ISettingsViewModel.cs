/*
 * Exposes what a column settings dialog binds to: a window name, the column name, and selectable
 * windows.
 */
namespace VisualWip.PresentationModel
{
    using System.Collections.ObjectModel;

    public interface ISettingsViewModel
    {
        string SettingsWindowName { get; }

        string ColumnName { get; set; }

        ReadOnlyCollection<WindowNameViewModel> Windows { get; }

        WindowNameViewModel SelectedWindow { get; set; }
    }
}
