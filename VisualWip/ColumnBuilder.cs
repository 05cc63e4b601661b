/*
 * Creates board columns interactively. Build resolves a settings object from the container and
 * wraps it in a view model from the factory. It then shows that view model in a modal settings
 * window. Only if the dialog returns true does it resolve the column, attach the edited settings
 * and add the column to the application with automatic positioning. The individual steps are
 * public, so callers can also run them separately.
 */
using Unity;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.Util;

namespace VisualWip
{
    public class ColumnBuilder : IColumnBuilder
    {
        private readonly Core.Application _application;
        private readonly IUnityContainer _container;
        private readonly IViewModelFactory _viewModelFactory;

        public ColumnBuilder(IUnityContainer container, Core.Application application, IViewModelFactory viewModelFactory)
        {
            _container = container;
            _application = application;
            _viewModelFactory = viewModelFactory;
        }

        public void Build<TSettings, TColumn>()
            where TSettings : Settings
            where TColumn : Column
        {
            TSettings settings = BuildSettings<TSettings>();
            ISettingsWindow window = OpenSettings(settings);
            // DialogResult is nullable, and both null and false count as cancel. In that case no
            // column is created and the settings object is discarded.
            if (window.DialogResult.HasValue && window.DialogResult.Value)
            {
                TColumn column = BuildColumn<TColumn>(settings);
                AddColumn(column, true);
            }
        }

        public TSettings BuildSettings<TSettings>()
            where TSettings : Settings
        {
            return _container.Resolve<TSettings>();
        }

        public void AddColumn(Column column, bool autoSetPosition)
        {
            _application.AddColumn(column, autoSetPosition);
        }

        public TColumn BuildColumn<TColumn>(Settings settings)
            where TColumn : Column
        {
            TColumn result = _container.Resolve<TColumn>();
            // The column takes the same settings instance the dialog edited, so changes made in
            // the dialog carry over to the column directly.
            result.Settings = settings;
            return result;
        }

        public ISettingsWindow OpenSettings(Settings settings)
        {
            return ShowDialog(_viewModelFactory.CreateViewModel(settings));
        }

        private ISettingsWindow ShowDialog(object settingsViewModel)
        {
            // ISettingsWindow is resolved without a singleton lifetime, so each dialog gets a new
            // window instance.
            ISettingsWindow window = _container.Resolve<ISettingsWindow>();
            window.DataContext = settingsViewModel;
            window.ShowDialog();
            return window;
        }
    }
}
