/*
 * Shows a modal settings dialog and, when asked, turns the edited settings into a new column.
 * Build resolves fresh settings from the Unity container, wraps them in a view model from the
 * factory and shows the dialog; only a confirmed dialog leads to a column being resolved, given
 * those settings and added to the application. Open reuses the same dialog path for existing
 * settings and ignores the outcome.
 */
using VisualWip.Core;
using Microsoft.Practices.Unity;
using VisualWip.PresentationModel;
using VisualWip.Core.Columns;

namespace VisualWip
{
    public class SettingsBuilder: ISettingsBuilder
    {
        private readonly Application _application;
        private readonly IUnityContainer _container;
        private readonly IViewModelFactory _viewModelFactory;
        public SettingsBuilder(IUnityContainer container, Application application, IViewModelFactory viewModelFactory)
        {
            this._container = container;
            this._application = application;
            this._viewModelFactory = viewModelFactory;
        }
        public void Build<TSettings, TColumn>() where TSettings : Settings where TColumn: Column
        {
            var settings = _container.Resolve<TSettings>();
            var settingsViewModel = _viewModelFactory.CreateViewModel(settings);

            var window = ShowDialog(settingsViewModel);

            // DialogResult is nullable, so a dialog closed with no result (null) or with false
            // counts as cancelled and no column is created.
            if (window.DialogResult.HasValue && window.DialogResult.Value)
            {
                var column = this._container.Resolve<TColumn>();
                // The settings are attached before AddColumn, so the column already carries them
                // when it is added.
                column.Settings = settings;
                _application.AddColumn(column, true);
            }
        }

        public void Open(Settings settings)
        {
            var settingsViewModel = _viewModelFactory.CreateViewModel(settings);
            ShowDialog(settingsViewModel);
        }

        private ISettingsWindow ShowDialog(object settingsViewModel)
        {
            // A new window is resolved on each call, so every dialog starts from this view model
            // rather than from earlier state.
            var window = this._container.Resolve<ISettingsWindow>();
            window.DataContext = settingsViewModel;
            // ShowDialog blocks until the window closes, so the caller reads a final DialogResult.
            window.ShowDialog();
            return window;
        }
    }
}
