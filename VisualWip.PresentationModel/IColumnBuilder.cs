/*
 * Declares how columns and their settings are created by type, how a settings window is opened for
 * a settings object, and how a built column is added, optionally with automatic positioning.
 */
namespace VisualWip.PresentationModel
{
    using Core;
    using Core.Columns;

    public interface IColumnBuilder
    {
        void Build<TSettings, TColumn>()
            where TSettings : Settings
            where TColumn : Column;

        ISettingsWindow OpenSettings(Settings settings);

        void AddColumn(Column column, bool autoSetPosition);

        TColumn BuildColumn<TColumn>(Settings settings)
            where TColumn : Column;

        TSettings BuildSettings<TSettings>()
            where TSettings : Settings;
    }
}
