/*
 * Sets up and starts the desktop client when WPF raises startup. The steps run in a fixed order.
 * First it merges two XAML resource dictionaries. Then it registers services in a Unity container
 * and maps each column or settings model type to its view model type in the shared factory. After
 * that it initializes the work item provider, and finally it resolves and initializes the core
 * application. Every later resolve depends on the container registrations made earlier, and every
 * window the application reports is turned into a WPF window in ApplicationWindowsChanged.
 */
using Unity;
using Unity.Lifetime;
using Unity.Resolution;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.Group;
using VisualWip.PresentationModel.Text;
using VisualWip.PresentationModel.Uri;
using VisualWip.PresentationModel.WorkItem;
using VisualWip.TFS2010Providers;
using VisualWip.Util;

namespace VisualWip
{
    public partial class App
    {
        private const string MainResourcesXaml = "MainResources.xaml";
        private const string WorkItemResourcesXaml = "WorkItemResources.xaml";
        private readonly IUnityContainer _container = new UnityContainer();
        private Core.Application _app;

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            LoadXamlResources();
            LoadContainerRegistrations();
            LoadViewModelRegistrations();
            InitProvider();
            InitApplication();
        }

        /// <summary>
        /// The factory is registered as a single container-owned instance, so these mappings stay
        /// on the one ViewModelFactory that later resolves of that type return. Each mapping pairs
        /// a model type with the view model type the factory should create for it.
        /// </summary>
        private void LoadViewModelRegistrations()
        {
            ViewModelFactory viewModelFactory = _container.Resolve<ViewModelFactory>();
            viewModelFactory.Register<WorkItemColumnBase, WorkItemColumnViewModel>();
            viewModelFactory.Register<WorkItemSingleQuerySetting, TfsWorkItemSingleQuerySettingsViewModel>();
            viewModelFactory.Register<WorkItemDoingDoneColumnSetting, TfsWorkItemDoingDoneSettingsViewModel>();
            viewModelFactory.Register<WorkItemDoingColumnSetting, TfsWorkItemDoingSettingsViewModel>();
            viewModelFactory.Register<WorkItemDoneColumnSetting, TfsWorkItemDoneSettingsViewModel>();
            viewModelFactory.Register<WorkInProgressGroupSettings, TfsWorkInProgressGroupSettingsViewModel>();
            viewModelFactory.Register<WorkInProgressGroupColumn, WorkInProgressGroupViewModel>();
            viewModelFactory.Register<RichTextColumn, RichTextColumnViewModel>();
            viewModelFactory.Register<UriColumn, UriColumnViewModel>();
            viewModelFactory.Register<RichTextColumnSettings, RichTextColumnSettingsViewModel>();
            viewModelFactory.Register<WebBrowserSettings, UriColumnSettingsViewModel>();
        }

        private void InitApplication()
        {
            // The application is a container singleton, so this is the same instance that
            // ColumnBuilder receives and adds columns to.
            _app = _container.Resolve<Core.Application>();
            // The handler is attached before Init so that any window reported while Init runs
            // still gets a view.
            _app.WindowsChanged += ApplicationWindowsChanged;
            _app.Init();
        }

        private void ApplicationWindowsChanged(object sender, WindowsChangedEventHandlerArgs e)
        {
            // Events with no new window are ignored, so only additions create WPF windows.
            if (e.NewWindow != null)
            {
                if (e.NewWindow.IsMainWindow)
                {
                    // The main window and the secondary windows use different view and view model
                    // types. Only the secondary case passes the core window object into its view
                    // model.
                    MainWindowViewModel viewModel = _container.Resolve<MainWindowViewModel>();
                    MainWindow window = new MainWindow{DataContext = viewModel};
                    window.Show();
                }
                else
                {
                    // ParameterOverride matches by constructor parameter name, so
                    // WindowViewModel's constructor must keep a parameter called "window" for the
                    // core window to be injected.
                    WindowViewModel viewModel = _container.Resolve<WindowViewModel>(new ParameterOverride("window", e.NewWindow));
                    SecondaryWindow window = new SecondaryWindow { DataContext = viewModel };
                    window.Show();
                }
            }
        }

        private void InitProvider()
        {
            // The provider view model is registered as a singleton, so this Init call prepares the
            // same instance that other resolves receive. It runs before the application is
            // initialized.
            IWorkItemProviderViewModel workItemProvider = _container.Resolve<IWorkItemProviderViewModel>();
            workItemProvider.Init();
        }

        private void LoadContainerRegistrations()
        {
            // ContainerControlledLifetimeManager keeps one instance per container. Types
            // registered without it are created fresh on every resolve, for example a new settings
            // window for each dialog.
            _container.RegisterType<ViewModelFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModelFactory, ViewModelFactory>();
            _container.RegisterType<TfsWorkItemWorkProvider>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IWorkItemProvider, TfsWorkItemWorkProvider>();
            _container.RegisterType<IWorkItemProviderViewModel, TfsWorkItemProviderViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<Core.Application>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IColumnBuilder, ColumnBuilder>();
            _container.RegisterType<ISettingsWindow, ColumnSettingsWindow>();
            _container.RegisterType<IWorkItemSizeProvider, StaticWorkItemSizeProvider>();
            _container.RegisterType<IColumnTypeProvider, StaticColumnTypeProvider>();
            _container.RegisterType<IPersistanceProvider, FilePersistanceProvider>();
            _container.RegisterType<IFileNameSelector, WpfDialogFileNameSelector>();
        }

        private void LoadXamlResources()
        {
            // Clearing first means a repeated call replaces the merged dictionaries instead of
            // appending duplicates.
            Resources.MergedDictionaries.Clear();
            // LoadComponent loads the XAML by relative URI, and the result is cast with as, which
            // gives null if the root is not a ResourceDictionary.
            Resources.MergedDictionaries.Add(System.Windows.Application.LoadComponent(new System.Uri(MainResourcesXaml, System.UriKind.Relative)) as System.Windows.ResourceDictionary);
            Resources.MergedDictionaries.Add(System.Windows.Application.LoadComponent(new System.Uri(WorkItemResourcesXaml, System.UriKind.Relative)) as System.Windows.ResourceDictionary);
        }

        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            base.OnExit(e);
        }
    }
}
