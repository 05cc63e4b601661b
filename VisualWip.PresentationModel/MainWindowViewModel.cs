/*
 * Builds the main window's view model around the application's first window and wires each ribbon
 * command to the application, the persistence provider or the column builder. Open and Save can
 * run only while the provider's CanLoad or CanPersist is true. A one-minute timer, started and
 * stopped through AutoRefresh, refreshes the application just as the refresh command does.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Core;
    using Core.Columns;

    /// <summary>
    /// The main window: its columns and the ribbon's jobs.
    /// </summary>
    public class MainWindowViewModel : WindowViewModel
    {
        private readonly DispatcherTimer _autoRefreshTimer;
        private bool _designMode;

        /// <summary>
        /// Application.Windows[0] is taken as the main window, so the application needs at least
        /// one window before this runs.
        /// </summary>
        public MainWindowViewModel(Application application, IViewModelFactory viewModelFactory, IPersistanceProvider persistanceProvider, IColumnBuilder columnBuilder, IWorkItemProviderViewModel workItemProvider)
            : base(application.Windows[0], application, viewModelFactory)
        {
            WorkItemProvider = workItemProvider;
            OpenCommand = new RelayCommand(param => persistanceProvider.Load(application), param => persistanceProvider.CanLoad);
            SaveCommand = new RelayCommand(param => persistanceProvider.Persist(application), param => persistanceProvider.CanPersist);
            ClearCommand = new RelayCommand(param => application.Clear());
            // Exit shuts down the whole WPF application, not just this window.
            ExitCommand = new RelayCommand(param => System.Windows.Application.Current.Shutdown());
            RefreshCommand = new RelayCommand(param => application.Refresh());
            AddWindowCommand = new RelayCommand(param => application.AddWindow());
            // Each add command asks the builder for a settings type and a column type.
            AddRichTextColumnCommand = new RelayCommand(param => columnBuilder.Build<RichTextColumnSettings, RichTextColumn>());
            AddUriColumnCommand = new RelayCommand(param => columnBuilder.Build<WebBrowserSettings, UriColumn>());
            // A new DispatcherTimer starts disabled and ticks on the thread that created it, so
            // refreshes run on that thread.
            _autoRefreshTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            _autoRefreshTimer.Tick += (sender, e) => application.Refresh();
        }

        public IWorkItemProviderViewModel WorkItemProvider { get; private set; }

        public ICommand OpenCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand ClearCommand { get; private set; }

        public ICommand ExitCommand { get; private set; }

        public ICommand RefreshCommand { get; private set; }

        public ICommand AddWindowCommand { get; private set; }

        public ICommand AddRichTextColumnCommand { get; private set; }

        public ICommand AddUriColumnCommand { get; private set; }

        /// <summary>
        /// While on, the board refreshes once a minute.
        /// </summary>
        public bool AutoRefresh
        {
            get { return _autoRefreshTimer.IsEnabled; }
            set
            {
                // Setting the same value changes nothing and raises no change.
                if (value != _autoRefreshTimer.IsEnabled)
                {
                    _autoRefreshTimer.IsEnabled = value;
                    OnPropertyChanged(() => AutoRefresh);
                }
            }
        }

        /// <summary>
        /// The handles that move and size the columns show only in design mode.
        /// </summary>
        public bool DesignMode
        {
            get { return _designMode; }
            set
            {
                // Same guard: only a real change is announced.
                if (value != _designMode)
                {
                    _designMode = value;
                    OnPropertyChanged(() => DesignMode);
                }
            }
        }
    }
}
