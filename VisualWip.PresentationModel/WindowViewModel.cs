/*
 * Keeps Columns in step through two triggers: a change to the application's column list, and a
 * WindowNumber change on any watched column's settings. Both call UpdateColumns, which removes
 * view models whose column left this window and appends new ones for columns that arrived, leaving
 * the rest untouched.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using Core;
    using Core.Columns;
    using Core.Utils;

    /// <summary>
    /// One window of the board: the view models of the columns whose window number is this
    /// window's, kept in step with the application's columns.
    /// </summary>
    public class WindowViewModel : INotifyPropertyChanged
    {
        private readonly Application _application;
        private readonly IViewModelFactory _viewModelFactory;

        public WindowViewModel(Window window, Application application, IViewModelFactory viewModelFactory)
        {
            Window = window;
            _application = application;
            _viewModelFactory = viewModelFactory;
            Columns = new ObservableCollection<ColumnViewModelBase>();
            // Watch the list and each existing column's settings, so columns already present can
            // move between windows too.
            _application.Columns.CollectionChanged += ApplicationColumnsChanged;
            foreach (var column in _application.Columns)
            {
                column.Settings.PropertyChanged += ColumnSettingsChanged;
            }

            UpdateColumns();
        }

        public Window Window { get; private set; }

        public string WindowName
        {
            get { return Window.WindowName; }
        }

        public ObservableCollection<ColumnViewModelBase> Columns { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChanged.OnPropertyChanged(this, property);
        }

        private void ApplicationColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removals and resets; the columns are still recomputed below.
            if (e.NewItems != null)
            {
                foreach (Column column in e.NewItems)
                {
                    column.Settings.PropertyChanged += ColumnSettingsChanged;
                }
            }

            UpdateColumns();
        }

        private void ColumnSettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            // The literal must match the settings' property name, or moves between windows go
            // unnoticed.
            if (e.PropertyName == "WindowNumber")
            {
                UpdateColumns();
            }
        }

        private void UpdateColumns()
        {
            // A window's number is its index in Windows; for example, the second window shows
            // columns with WindowNumber 1.
            var windowNumber = _application.Windows.IndexOf(Window);
            var shown = _application.Columns.Where(column => column.Settings.WindowNumber == windowNumber).ToList();

            // ToList copies the matches before removal, since Columns can't change while being
            // enumerated.
            foreach (var gone in Columns.Where(viewModel => !shown.Contains(viewModel.Column)).ToList())
            {
                Columns.Remove(gone);
            }

            // Only columns without a view model get one, appended at the end, so existing view
            // models keep their place.
            foreach (var column in shown.Where(column => Columns.All(viewModel => viewModel.Column != column)))
            {
                Columns.Add(_viewModelFactory.CreateViewModel<ColumnViewModelBase>(column));
            }
        }
    }
}
