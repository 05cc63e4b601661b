// Stand-in for the Team Foundation Server 2010 client's work items. Each one edits its own copy of
// the fields; Save writes them to the store's record, SyncToLatest and Reset read them back.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItem
    {
        private readonly Dictionary<string, object> _stored;
        private Dictionary<string, object> _values;

        /// <summary>
        /// Reads a WorkItem element: Id, Type, Title, State and Parent attributes, a Description
        /// element and Field elements with Name and Value attributes.
        /// </summary>
        internal WorkItem(XElement element, string project)
        {
            _stored = new Dictionary<string, object>
            {
                { "System.Id", (int)element.Attribute("Id") },
                { "System.WorkItemType", (string)element.Attribute("Type") },
                { "System.Title", (string)element.Attribute("Title") },
                { "System.State", (string)element.Attribute("State") },
                { "System.Description", (string)element.Element("Description") ?? string.Empty },
                { "System.TeamProject", project }
            };
            foreach (var field in element.Elements("Field"))
            {
                _stored[(string)field.Attribute("Name")] = (string)field.Attribute("Value");
            }

            ParentId = (int?)element.Attribute("Parent") ?? 0;
            SyncToLatest();
        }

        internal WorkItem(WorkItem stored)
        {
            _stored = stored._stored;
            ParentId = stored.ParentId;
            SyncToLatest();
        }

        internal int ParentId { get; private set; }

        public int Id
        {
            get { return (int)_values["System.Id"]; }
        }

        public WorkItemType Type
        {
            get { return new WorkItemType((string)_values["System.WorkItemType"]); }
        }

        public string Title
        {
            get { return (string)_values["System.Title"]; }
            set { _values["System.Title"] = value; }
        }

        public string Description
        {
            get { return (string)_values["System.Description"]; }
            set { _values["System.Description"] = value; }
        }

        public string State
        {
            get { return (string)_values["System.State"]; }
            set { _values["System.State"] = value; }
        }

        public FieldCollection Fields
        {
            get { return new FieldCollection(_values.Select(field => new Field(field.Key, field.Value))); }
        }

        public bool IsDirty
        {
            get { return _values.Any(field => !Equals(_stored[field.Key], field.Value)); }
        }

        /// <summary>The saved record's value, which queries match on.</summary>
        internal string FieldText(string name)
        {
            object value;
            return _stored.TryGetValue(name, out value) && value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Save copies every edited field into the record without any check. The real client
        /// validates first and throws a ValidationException when a field is invalid, such as a
        /// state the work item type doesn't allow.
        /// </summary>
        public void Save()
        {
            foreach (var field in _values)
            {
                _stored[field.Key] = field.Value;
            }
        }

        public void SyncToLatest()
        {
            _values = new Dictionary<string, object>(_stored);
        }

        public void Reset()
        {
            SyncToLatest();
        }
    }

    public class WorkItemType
    {
        internal WorkItemType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Field
    {
        internal Field(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Value is read-only and Fields gives a new snapshot on each call, so fields can't be
        /// edited through it. In the real client Field.Value has a setter; here only Title,
        /// Description and State can change.
        /// </summary>
        public object Value { get; private set; }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly List<Field> _fields;

        internal FieldCollection(IEnumerable<Field> fields)
        {
            _fields = fields.ToList();
        }

        public IEnumerator<Field> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorkItemCollection : IEnumerable<WorkItem>
    {
        private readonly List<WorkItem> _workItems;

        internal WorkItemCollection(IEnumerable<WorkItem> workItems)
        {
            _workItems = workItems.ToList();
        }

        public WorkItem this[int index]
        {
            get { return _workItems[index]; }
        }

        public IEnumerator<WorkItem> GetEnumerator()
        {
            return _workItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
