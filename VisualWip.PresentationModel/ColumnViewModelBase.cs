/*
 * Wraps a column for the board view. The position and size properties read and write the column's
 * settings directly, and a handler on the settings' PropertyChanged re-raises matching changes on
 * the view model, so a setter's effect reaches the view only through that path. Subclasses extend
 * SettingsPropertyChanged to bubble their own properties.
 */
namespace VisualWip.PresentationModel
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Windows.Input;
    using Core;
    using Core.Columns;
    using Core.Utils;

    /// <summary>
    /// What every column shows on the board: its name, its place and size in grid cells, and the
    /// command that opens its settings. Changes of the settings are passed on to the view.
    /// </summary>
    public abstract class ColumnViewModelBase : INotifyPropertyChanged
    {
        private readonly Column _column;

        protected ColumnViewModelBase(Application application, Column column, IColumnBuilder columnBuilder)
        {
            _column = column;
            // The command reads _column.Settings when it runs, so it opens whatever settings the
            // column holds at that moment.
            SettingsCommand = new RelayCommand(param => columnBuilder.OpenSettings(_column.Settings));
            // The handler is attached to the settings object present now; a settings object
            // assigned later is not watched.
            _column.Settings.PropertyChanged += SettingsPropertyChanged;
        }

        public Column Column
        {
            get { return _column; }
        }

        public ICommand SettingsCommand { get; private set; }

        public string ColumnName
        {
            get { return _column.Settings.ColumnName; }
        }

        public int PositionX
        {
            get { return _column.Settings.PositionX; }
            set { _column.Settings.PositionX = value; }
        }

        public int PositionY
        {
            get { return _column.Settings.PositionY; }
            set { _column.Settings.PositionY = value; }
        }

        public int Width
        {
            get { return _column.Settings.Width; }
            set { _column.Settings.Width = value; }
        }

        public int Height
        {
            get { return _column.Settings.Height; }
            set { _column.Settings.Height = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each check matches by name, so these view model properties must keep the same names
            // as the settings' properties.
            BubbleOnPropertyChanged(e, this, () => ColumnName);
            BubbleOnPropertyChanged(e, this, () => PositionX);
            BubbleOnPropertyChanged(e, this, () => PositionY);
            BubbleOnPropertyChanged(e, this, () => Width);
            BubbleOnPropertyChanged(e, this, () => Height);
        }

        /// <summary>
        /// Raises the property when the settings' change has the same name.
        /// </summary>
        protected void BubbleOnPropertyChanged<T>(PropertyChangedEventArgs e, object sender, Expression<Func<T>> property)
        {
            // For example, a settings change named Width matches the expression () => Width and
            // raises Width on this view model.
            if (e.PropertyName == PropertyHelper.Name(property))
            {
                OnPropertyChanged(sender, property);
            }
        }

        protected void OnPropertyChanged<T>(object sender, Expression<Func<T>> property)
        {
            PropertyChanged.OnPropertyChanged(sender, property);
        }
    }
}
