/*
 * Holds a column's name, window number, grid position and size, raising a change notification
 * whenever one of them takes a new value, and saves them to or restores them from a
 * PersistenceTree. Persist writes the six properties into a tree under the given name. Load reads
 * them back through the setters. Subclasses can override both and use AddChild and LoadChild to
 * nest other persistable objects as named subtrees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using VisualWip.Core.Utils;

namespace VisualWip.Core
{
    /// <summary>
    /// What every column keeps: its name, its window and its place on the window's grid, in cells.
    /// </summary>
    public class Settings : INotifyPropertyChanged, IPersistable
    {
        private string _columnName = string.Empty;
        private int _windowNumber;
        private int _positionX;
        private int _positionY;
        /// <summary>
        /// A new instance starts at 4 by 10 cells at position 0,0 in window 0, until Load replaces
        /// these values.
        /// </summary>
        private int _width = 4;
        private int _height = 10;

        public string ColumnName
        {
            get { return _columnName; }
            set { Set(ref _columnName, value, () => ColumnName); }
        }

        public int WindowNumber
        {
            get { return _windowNumber; }
            set { Set(ref _windowNumber, value, () => WindowNumber); }
        }

        public int PositionX
        {
            get { return _positionX; }
            set { Set(ref _positionX, value, () => PositionX); }
        }

        public int PositionY
        {
            get { return _positionY; }
            set { Set(ref _positionY, value, () => PositionY); }
        }

        public int Width
        {
            get { return _width; }
            set { Set(ref _width, value, () => Width); }
        }

        public int Height
        {
            get { return _height; }
            set { Set(ref _height, value, () => Height); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns and notifies only when the new value differs under the type's default equality,
        /// so setting Width to 4 on a new instance raises nothing; the expression supplies the
        /// property name for the notification.
        /// </summary>
        protected void Set<T>(ref T field, T value, Expression<Func<T>> property)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged.OnPropertyChanged(this, property);
            }
        }

        /// <summary>
        /// Raises a notification for a property without assigning anything, for cases that do not
        /// go through Set.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChanged.OnPropertyChanged(this, property);
        }

        public virtual PersistenceTree Persist(string name)
        {
            // The tree is created with this object; overrides can add their own values or children
            // to the tree this returns.
            var tree = new PersistenceTree(name, this);
            tree.Add(() => ColumnName);
            tree.Add(() => WindowNumber);
            tree.Add(() => PositionX);
            tree.Add(() => PositionY);
            tree.Add(() => Width);
            tree.Add(() => Height);
            return tree;
        }

        public virtual void Load(PersistenceTree settings)
        {
            // Each value passes through its setter, so listeners hear only of values that differ
            // from the current ones.
            ColumnName = settings.Get(() => ColumnName);
            WindowNumber = settings.Get(() => WindowNumber);
            PositionX = settings.Get(() => PositionX);
            PositionY = settings.Get(() => PositionY);
            Width = settings.Get(() => Width);
            Height = settings.Get(() => Height);
        }

        /// <summary>
        /// Persists a child object under the given name when it can be persisted.
        /// </summary>
        protected static void AddChild(PersistenceTree tree, string name, object child)
        {
            // A child that does not implement IPersistable, null included, is skipped and leaves
            // no subtree.
            var persistable = child as IPersistable;
            if (persistable != null)
            {
                tree.AddChild(persistable.Persist(name));
            }
        }

        /// <summary>
        /// Makes and loads the child of that name, or gives the fallback when the tree has none.
        /// </summary>
        protected static T LoadChild<T>(PersistenceTree tree, string name, T fallback) where T : class
        {
            var childTree = tree.Child(name);
            if (childTree == null)
            {
                return fallback;
            }

            // The created object is loaded only if it implements IPersistable; otherwise it is
            // returned as created.
            var child = childTree.Create();
            var persistable = child as IPersistable;
            if (persistable != null)
            {
                persistable.Load(childTree);
            }

            // If the created object is not a T, this gives null, not the fallback.
            return child as T;
        }
    }
}
