/*
 * Holds the board's windows and columns as observable collections, so bound views see each change.
 * Every window goes through Add, which raises WindowsChanged after the window is in the list. If
 * AddWindow runs before Init, no main window is made, because Init adds one only when the list is
 * empty. Persist saves the windows before the columns, as children of one tree, and Load reads
 * them back in that order, reusing the windows already open.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VisualWip.Core.Columns;

namespace VisualWip.Core
{
    /// <summary>
    /// The board: its windows, the main window first, and its columns, each placed on one window
    /// by its settings' window number.
    /// </summary>
    public class Application : IPersistable
    {
        public Application()
        {
            Windows = new ObservableCollection<Window>();
            Columns = new ObservableCollection<Column>();
        }

        public ObservableCollection<Window> Windows { get; private set; }

        public ObservableCollection<Column> Columns { get; private set; }

        public event EventHandler<WindowsChangedEventHandlerArgs> WindowsChanged;

        public void Init()
        {
            // Runs only on an empty list, so calling Init again, or after Load has added windows,
            // adds no second main window.
            if (Windows.Count == 0)
            {
                Add(new Window { WindowName = "Main window", IsMainWindow = true });
            }
        }

        public Window AddWindow()
        {
            // The name uses the count before adding: with only the main window, the new one is
            // Window 1.
            var window = new Window { WindowName = string.Format("Window {0}", Windows.Count) };
            Add(window);
            return window;
        }

        private void Add(Window window)
        {
            Windows.Add(window);
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a call on null.
            var handler = WindowsChanged;
            if (handler != null)
            {
                handler(this, new WindowsChangedEventHandlerArgs(window));
            }
        }

        /// <summary>
        /// With autoSetPosition the column takes the top row, right of the columns already on its
        /// window.
        /// </summary>
        public void AddColumn(Column column, bool autoSetPosition)
        {
            if (autoSetPosition)
            {
                var settings = column.Settings;
                // The new column starts at the rightmost edge of the columns already on the same
                // window. Columns at X 0 width 200 and X 200 width 150 give 350; with none there,
                // DefaultIfEmpty makes it 0.
                settings.PositionX = Columns.Where(c => c.Settings.WindowNumber == settings.WindowNumber)
                    .Select(c => c.Settings.PositionX + c.Settings.Width)
                    .DefaultIfEmpty(0)
                    .Max();
                settings.PositionY = 0;
            }

            Columns.Add(column);
        }

        public void Refresh()
        {
            // Iterates a copy, so a refresh that adds or removes columns does not make the
            // enumeration throw.
            foreach (var column in Columns.ToList())
            {
                column.Refresh();
            }
        }

        public void Clear()
        {
            // Windows are kept; only the columns go.
            Columns.Clear();
        }

        public PersistenceTree Persist(string name)
        {
            var tree = new PersistenceTree(name, this);
            foreach (var window in Windows)
            {
                tree.AddChild(window.Persist("Window"));
            }

            foreach (var column in Columns)
            {
                tree.AddChild(column.Persist("Column"));
            }

            return tree;
        }

        /// <summary>
        /// Replaces the columns with the tree's. Windows already open take the names saved for
        /// their number; saved windows beyond them are added and announced.
        /// </summary>
        public void Load(PersistenceTree settings)
        {
            // Saved windows are matched to open ones by order; open windows beyond the saved count
            // stay, with their names unchanged.
            Clear();
            var number = 0;
            foreach (var windowTree in settings.Children.Where(child => child.Name == "Window"))
            {
                // An open window is reused; otherwise the tree's factory makes one, and it is
                // loaded before Add so WindowsChanged handlers see its saved name.
                var window = number < Windows.Count ? Windows[number] : (Window)windowTree.Create();
                window.Load(windowTree);
                if (number >= Windows.Count)
                {
                    Add(window);
                }

                number++;
            }

            foreach (var columnTree in settings.Children.Where(child => child.Name == "Column"))
            {
                var column = (Column)columnTree.Create();
                column.Load(columnTree);
                // false keeps the saved positions instead of placing the column at the right of
                // the top row.
                AddColumn(column, false);
            }
        }
    }
}
