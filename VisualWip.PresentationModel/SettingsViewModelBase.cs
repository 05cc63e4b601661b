/*
 * Base view model for column settings dialogs. It wraps a settings object and exposes the column
 * name and a choice among the application's windows. The constructor builds the window list first,
 * which preselects a window and writes its index into the settings. Only after that does it
 * subscribe to settings changes, so writes made during preselection never reach
 * SettingsPropertyChanged. After that, any settings change re-raises ColumnName, and subclasses
 * override SettingsPropertyChanged to add their own notifications.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using Core;
    using Core.Utils;

    public abstract class SettingsViewModelBase<TSettings> : ISettingsViewModel, INotifyPropertyChanged where TSettings : Settings
    {
        protected readonly TSettings Settings;
        private ReadOnlyCollection<WindowNameViewModel> _windows;

        protected SettingsViewModelBase(Application application, TSettings settings)
        {
            Settings = settings;
            Attach(application);
            Settings.PropertyChanged += SettingsPropertyChanged;
        }

        /// <summary>
        /// Raises ColumnName for every settings change, whatever property actually changed.
        /// </summary>
        protected virtual void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, () => ColumnName);
        }

        public string ColumnName
        {
            get { return Settings.ColumnName; }
            set
            {
                // The equality check keeps an unchanged name from writing to the settings or
                // raising a notification.
                if (value != Settings.ColumnName)
                {
                    Settings.ColumnName = value;
                    OnPropertyChanged(this, () => ColumnName);
                }
            }
        }

        public ReadOnlyCollection<WindowNameViewModel> Windows
        {
            get { return _windows; }
        }

        public WindowNameViewModel SelectedWindow
        {
            // Maps the stored WindowNumber onto the list. With three windows, a stored 1 gives the
            // second entry and a stored 5 gives null.
            get { return (Settings.WindowNumber < _windows.Count) ? _windows[Settings.WindowNumber] : null; }
            set
            {
                Settings.WindowNumber = value.Index;
                OnPropertyChanged(this, () => SelectedWindow);
            }
        }

        private void Attach(Application application)
        {
            var windowNames = new List<WindowNameViewModel>();

            // Each entry's Index is its position in application.Windows, which is the number
            // WindowNumber stores.
            for (var i = 0; i < application.Windows.Count; i++)
            {
                windowNames.Add(new WindowNameViewModel(application.Windows[i], i));
            }

            _windows = new ReadOnlyCollection<WindowNameViewModel>(windowNames);

            // With at least one window, the settings' own window is preselected; a WindowNumber
            // beyond the windows falls back to the first.
            if (_windows.Count() > 0)
            {
                // Assigning through the setter writes the index back to the settings even when it
                // was already valid.
                SelectedWindow = SelectedWindow ?? _windows[0];
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers pass a lambda such as () =&gt; ColumnName rather than a string.
        /// </summary>
        protected void OnPropertyChanged<T>(object sender, Expression<Func<T>> property)
        {
            PropertyChanged.OnPropertyChanged(sender, property);
        }

        public abstract string SettingsWindowName { get; }
    }
}
