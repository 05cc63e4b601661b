/*
 * Keeps WPF windows in step with the Application's window list: when Core.Window objects are
 * added, it resolves a view model from the Unity container and opens a MainWindow or
 * SecondaryWindow for it. Secondary windows are tracked by window name, so Show can bring an open
 * one to the front instead of opening a copy, and Close and Delete can find it. Only additions to
 * the application's list create views; other list changes are ignored.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.ViewModels;

namespace VisualWip
{
    using System.Collections.Generic;

    public class WindowManager : IWindowManager
    {
        private readonly Core.Application _application;
        private readonly IUnityContainer _unityContainer;
        private readonly ObservableCollection<WindowViewModel> _windowViewModels;
        /// <summary>
        /// Open secondary windows keyed by WindowName; the main window is never stored here.
        /// </summary>
        private readonly Dictionary<string, Window> _windows;

        public WindowManager(IUnityContainer unityContainer, Core.Application application)
        {
            _unityContainer = unityContainer;
            _windowViewModels = new ObservableCollection<WindowViewModel>();
            _windows = new Dictionary<string, Window>();
            _application = application;
            // Only windows added after this subscription get a view; ones already in the list when
            // the manager is built do not.
            _application.Windows.CollectionChanged += WindowsCollectionChanged;
        }

        public ObservableCollection<WindowViewModel> WindowViewModels
        {
            get { return _windowViewModels; }
        }

        public void Show(WindowViewModel windowViewModel)
        {
            // Activates the existing window only when the view model is marked open and its name
            // is still tracked; otherwise a new SecondaryWindow is built.
            if (windowViewModel.IsOpen && _windows.ContainsKey(windowViewModel.WindowName))
            {
                _windows[windowViewModel.WindowName].Activate();
                return;
            }

            ShowView(windowViewModel);
        }

        public void Close(WindowViewModel windowViewModel)
        {
            // Closing a secondary window only drops its tracking entry and marks it closed, while
            // closing the main window closes every tracked secondary window.
            if (!windowViewModel.Window.IsMainWindow)
            {
                _windows.Remove(windowViewModel.WindowName);
                windowViewModel.IsOpen = false;
            }
            else
            {
                foreach (Window window in _windows.Values)
                {
                    window.Close();
                }
            }
        }

        public void Delete(WindowViewModel windowViewModel)
        {
            // Only an open window has a tracked WPF window to close; the model window and its view
            // model are removed either way.
            if (windowViewModel.IsOpen)
            {
                Window window = _windows[windowViewModel.WindowName];
                window.Close();
            }

            _application.DeleteWindow(windowViewModel.Window);
            _windowViewModels.Remove(windowViewModel);
        }

        private void WindowsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Add(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Any action outside the five known values throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Add(NotifyCollectionChangedEventArgs eventArgs)
        {
            foreach (var window in eventArgs.NewItems.OfType<Core.Window>())
            {
                if (window.IsMainWindow)
                {
                    var mainWindowViewModel = _unityContainer.Resolve<MainWindowViewModel>();
                    var primaryWindow = new MainWindow {DataContext = mainWindowViewModel};
                    _windowViewModels.Add(mainWindowViewModel);
                    primaryWindow.Show();
                }
                else
                {
                    // The override hands this Core.Window to the WindowViewModel constructor
                    // instead of letting the container build one.
                    var viewModel = _unityContainer.Resolve<WindowViewModel>(new DependencyOverride<Core.Window>(window));
                    _windowViewModels.Add(viewModel);
                    ShowView(viewModel);
                }
            }
        }

        private void ShowView(WindowViewModel windowViewModel)
        {
            var primaryWindow = new SecondaryWindow {DataContext = windowViewModel};
            // Dictionary.Add throws if the name is already tracked, so a view model must not be
            // shown again while it is still open.
            windowViewModel.IsOpen = true;
            _windows.Add(windowViewModel.WindowName, primaryWindow);

            primaryWindow.Show();
        }
    }
}
