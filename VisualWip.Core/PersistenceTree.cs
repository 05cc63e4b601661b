/*
 * Stores an object's state as a named tree for saving and rebuilds it on load. Persist methods
 * make a node holding the object itself, add values by name or by property expression, and attach
 * child nodes. Load methods read values back with Get, which falls back to a default, find
 * children by name, and call Create to get the object to fill. A node built from an object returns
 * that same instance from Create, while a node built from a type name uses whatever factory it was
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VisualWip.Core.Utils;

namespace VisualWip.Core
{
    /// <summary>
    /// A named node of persisted state: plain property values, child nodes, and the type of the
    /// object it stands for, which its factory makes again on load.
    /// </summary>
    public class PersistenceTree
    {
        /// <summary>
        /// Keyed by property name; adding a name twice keeps only the last value.
        /// </summary>
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
        private readonly List<PersistenceTree> _children = new List<PersistenceTree>();
        private readonly Func<object> _factory;

        /// <summary>
        /// Create on this node returns the persisted instance itself, not a new object.
        /// </summary>
        public PersistenceTree(string name, object persisted)
            : this(name, persisted.GetType(), () => persisted)
        {
        }

        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, so Type may be null while Create
        /// still works through the factory.
        /// </summary>
        public PersistenceTree(string name, string typeName, Func<object> factory)
            : this(name, System.Type.GetType(typeName), factory)
        {
        }

        private PersistenceTree(string name, Type type, Func<object> factory)
        {
            Name = name;
            Type = type;
            _factory = factory;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public IEnumerable<KeyValuePair<string, object>> Properties
        {
            get { return _properties; }
        }

        public IEnumerable<PersistenceTree> Children
        {
            get { return _children; }
        }

        public void Add(string name, object value)
        {
            _properties[name] = value;
        }

        public void Add<T>(Expression<Func<T>> property)
        {
            // Compiling and invoking the expression reads the property's value at the time of the
            // call.
            Add(PropertyHelper.Name(property), property.Compile()());
        }

        /// <summary>
        /// A property the tree does not hold reads as the property's current value.
        /// </summary>
        public T Get<T>(Expression<Func<T>> property)
        {
            return Get(PropertyHelper.Name(property), property.Compile()());
        }

        public T Get<T>(string name, T fallback)
        {
            // A stored value of another type makes the cast throw InvalidCastException instead of
            // falling back.
            return _properties.ContainsKey(name) ? (T)_properties[name] : fallback;
        }

        public void AddChild(PersistenceTree child)
        {
            _children.Add(child);
        }

        public PersistenceTree Child(string name)
        {
            // Only the first child of that name is found; null when there is none.
            return _children.FirstOrDefault(child => child.Name == name);
        }

        public object Create()
        {
            // The factory runs on each call.
            return _factory();
        }
    }
}
