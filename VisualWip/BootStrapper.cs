/*
 * Builds and wires the application at startup: it reads Unity registrations from unity.config,
 * adds fixed type mappings, then uses MEF to load work item providers, column provider view
 * models, a board recorder and a persistence provider from the assemblies beside the executable,
 * and registers what it finds in the Unity container. The constructor runs these steps in a fixed
 * order, because view model registration and provider setup read the imports that composition
 * fills. After the window manager and the shared Application are resolved and initialized, a
 * settings file named on the command line is loaded. SaveSettings writes the application's recent
 * settings paths back to user settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Configuration;
using System.Linq;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.Core.Interfaces;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.Group;
using VisualWip.PresentationModel.Image;
using VisualWip.PresentationModel.Line;
using VisualWip.PresentationModel.Text;
using VisualWip.PresentationModel.Uri;
using VisualWip.PresentationModel.ViewModels;
using VisualWip.PresentationModel.WorkItem;
using VisualWip.Util;

namespace VisualWip
{
    using System.IO;
    using System.Reflection;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    public class BootStrapper
    {
        /// <summary>
        /// Holds every registration; the Application, view model factory and window manager are
        /// single instances within it, so every resolve of them returns the same object.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        private Core.Application _app;
        private CompositionContainer _compositionContainer;

        public BootStrapper()
            : this(new string[0])
        {
        }

        /// <summary>
        /// The order matters: registrations and MEF composition come first because the next two
        /// steps read the imported collections, and the application must exist before an argument
        /// can load a board into it.
        /// </summary>
        public BootStrapper(string[] args)
        {
            LoadContainerRegistrations();
            LoadViewModelRegistrations();
            InitProviders();
            InitApplication();

            HandleArguments(args);
        }

        /// <summary>
        /// Filled by MEF composition in ComposeProviders; ImportMany gives an empty sequence when
        /// no assembly exports the contract.
        /// </summary>
        [ImportMany(typeof (IWorkItemProvider))]
        public IEnumerable<IWorkItemProvider> WorkItemProviders { get; set; }

        [ImportMany(typeof (IColumnProviderViewModel))]
        public IEnumerable<IColumnProviderViewModel> ColumnProviderViewModels { get; set; }

        /// <summary>
        /// AllowDefault leaves this null when no export is found, and ComposeProviders then
        /// registers a DoNothingRecorder instead.
        /// </summary>
        [Import(typeof (IBoardRecorder), AllowDefault = true)]
        public IBoardRecorder BoardRecorder { get; set; }

        /// <summary>
        /// Null when nothing exports it; a FilePersistanceProvider resolved from the container then
        /// takes its place.
        /// </summary>
        [Import(typeof (IPersistanceProvider), AllowDefault = true)]
        public IPersistanceProvider PersistanceProvider { get; set; }

        public Core.Application Application
        {
            get { return _app; }
        }

        private void HandleArguments(string[] args)
        {
            if (args.Length <= 0)
                return;

            // Takes the first argument that does not start with "/" as the settings path; for
            // example {"/x", "board.xml"} gives "board.xml", while arguments that are all switches
            // give null, which LoadBoardSettings ignores.
            var path = args.Where(arg => !arg.StartsWith("/")).FirstOrDefault();
            LoadBoardSettings(path);
        }

        private void LoadViewModelRegistrations()
        {
            IViewModelFactory viewModelFactory = _container.Resolve<IViewModelFactory>();

            viewModelFactory.RegisterViewModel<WorkColumnBase, WorkColumnViewModel>();
            
            // Each composed column provider view model adds the view models for its own column
            // types to the shared factory.
            foreach (IColumnProviderViewModel providerViewModel in ColumnProviderViewModels)
            {
                providerViewModel.RegisterViewModels(viewModelFactory);
            }

            viewModelFactory.RegisterViewModel<WorkInProgressGroupColumn, WorkInProgressGroupViewModel>();
            viewModelFactory.RegisterViewModel<RichTextColumn, RichTextColumnViewModel>();
            viewModelFactory.RegisterViewModel<UriColumn, UriColumnViewModel>();
            viewModelFactory.RegisterViewModel<ImageColumn, ImageColumnViewModel>();
            viewModelFactory.RegisterViewModel<GroupColumn, GroupColumnViewModel>();
            viewModelFactory.RegisterViewModel<LineColumn, LineColumnViewModel>();
            viewModelFactory.RegisterViewModel<SingleWorkItemColumn, SingleWorkItemViewModel>();

            viewModelFactory.RegisterSettingsViewModel<RichTextColumn, RichTextColumnSettingsViewModel>();
            viewModelFactory.RegisterSettingsViewModel<UriColumn, UriColumnSettingsViewModel>();
            viewModelFactory.RegisterSettingsViewModel<ImageColumn, ImageColumnSettingsViewModel>();
            viewModelFactory.RegisterSettingsViewModel<GroupColumn, GroupColumnSettingsViewModel>();
            viewModelFactory.RegisterSettingsViewModel<LineColumn, LineColumnSettingsViewModel>();
            viewModelFactory.RegisterSettingsViewModel<SingleWorkItemColumn, SingleWorkItemSettingsViewModel>();

            viewModelFactory.RegisterViewModel<SettingsPath, RecentSettingsViewModel>();
        }

        private void InitApplication()
        {
            // Resolving the windows manager will set up the event handlers on the application object
            _container.Resolve<IWindowManager>();

            // Application is a single instance, so this is the object the window manager has just
            // subscribed to, and windows added during Init get views.
            _app = _container.Resolve<Core.Application>();
            _app.Init();
        }

        private void InitProviders()
        {
            foreach (IWorkItemProvider workItemProvider in WorkItemProviders)
            {
                // Resolves the view model that ComposeProviders registered under ProviderName, so
                // each work item provider needs a column provider view model whose ProviderName
                // matches its Name for this resolve to succeed.
                var providerViewModel = _container.Resolve<IColumnProviderViewModel>(workItemProvider.Name);
                providerViewModel.Init();
            }
        }

        private void LoadContainerRegistrations()
        {
            var fileMap = new ExeConfigurationFileMap {ExeConfigFilename = "unity.config"};
            var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            // unity.config must contain a section named unity; GetSection returns null otherwise
            // and the Configure call below fails.
            var section = (UnityConfigurationSection) config.GetSection("unity");

            // Loads the container registration from the config file
            section.Configure(_container);

            // These come after the config file is applied, so they replace any mapping the file
            // gives for the same types; mappings without a lifetime manager yield a new instance
            // on each resolve.
            _container.RegisterType<IViewModelFactory, ViewModelFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IWorkItemProviderFactory, WorkItemProviderFactory>();
            _container.RegisterType<Core.Application, Core.Application>(new ContainerControlledLifetimeManager());

            _container.RegisterType<IWindowManager, WindowManager>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IColumnBuilder, ColumnBuilder>();
            _container.RegisterType<ISettingsWindow, ColumnSettingsWindow>();
            _container.RegisterType<IWorkItemSizeProvider, StaticWorkItemSizeProvider>();
            _container.RegisterType<IColumnTypeProvider, StaticColumnTypeProvider>();
            _container.RegisterType<IPathSelector, WpfDialogPathSelector>();
            _container.RegisterType<IZoomManager, ZoomManager>();

            if (Properties.Settings.Default.RecentSettingPaths != null)
            {
                // The recent paths list is registered as one shared instance; Distinct relies on
                // SettingsPath's own equality to drop repeats.
                _container.RegisterInstance<IList<SettingsPath>>(
                    Properties.Settings.Default.RecentSettingPaths
                        .Cast<string>()
                        .Select(path => new SettingsPath {Path = path})
                        .Distinct()
                        .ToList());
            }
            else
            {
                _container.RegisterInstance<IList<SettingsPath>>(new List<SettingsPath>());
            }

            ComposeProviders();
        }

        private void ComposeProviders()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Scans the assemblies in the executable's directory for MEF exports.
            var catalog = new DirectoryCatalog(dir);
            _compositionContainer = new CompositionContainer(catalog);
            var batch = new CompositionBatch();
            // Adding this object lets composition fill its Import properties, and the exported
            // column builder is offered to any part that imports IColumnBuilder.
            batch.AddPart(this);

            IColumnBuilder columnBuilder = _container.Resolve<IColumnBuilder>();
            batch.AddExportedValue(columnBuilder);
            _compositionContainer.Compose(batch);

            // The expression has type IPersistanceProvider, so either the imported provider or the
            // fallback is registered under that interface, which LoadBoardSettings resolves.
            _container.RegisterInstance(PersistanceProvider ?? _container.Resolve<FilePersistanceProvider>());

            foreach (IWorkItemProvider workItemProvider in WorkItemProviders)
            {
                _container.RegisterInstance(workItemProvider.Name, workItemProvider);
            }

            foreach (IColumnProviderViewModel providerViewModel in ColumnProviderViewModels)
            {
                providerViewModel.Init();
                // Registered under ProviderName, the key InitProviders looks up with each work
                // item provider's Name.
                _container.RegisterInstance(providerViewModel.ProviderName, providerViewModel);
            }

            _container.RegisterInstance(BoardRecorder ?? new DoNothingRecorder());
            // Registers the whole imported sequence as IEnumerable<IColumnProviderViewModel> for
            // consumers that need every provider.
            _container.RegisterInstance(ColumnProviderViewModels);
        }

        public void SaveSettings()
        {
            // Starts from a new collection so the stored list mirrors the application's current
            // recent paths exactly; needs the constructor to have set _app.
            Properties.Settings.Default.RecentSettingPaths = new System.Collections.Specialized.StringCollection();
            foreach (SettingsPath settingsPath in _app.RecentSettingsPaths)
            {
                Properties.Settings.Default.RecentSettingPaths.Add(settingsPath.Path);
            }

            Properties.Settings.Default.Save();
        }

        public void LoadBoardSettings(string path)
        {
            // Blank or null paths are skipped; otherwise the registered persistence provider reads
            // the file and the Application applies the loaded settings.
            if (!string.IsNullOrWhiteSpace(path))
            {
                // create a setting path
                var settingsPath = new SettingsPath {Path = path};

                _app.Load(_container.Resolve<IPersistanceProvider>().Load(settingsPath));
            }
        }
    }
}
