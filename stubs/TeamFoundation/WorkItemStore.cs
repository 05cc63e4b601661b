// Stand-in for the Team Foundation Server 2010 work item store (client and server): work items,
// team projects and their saved queries, read from the XML data file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        private readonly List<WorkItem> _workItems = new List<WorkItem>();

        /// <summary>
        /// Reads everything from an XML file at the given path, where the real store connects to a
        /// team project collection on a server.
        /// </summary>
        internal WorkItemStore(string path)
        {
            Projects = new ProjectCollection();
            foreach (var project in XDocument.Load(path).Root.Elements("Project"))
            {
                var name = (string)project.Attribute("Name");
                Projects.Add(new Project(name, new QueryFolder(project)));
                foreach (var item in project.Elements("WorkItem"))
                {
                    _workItems.Add(new WorkItem(item, name));
                }
            }
        }

        public ProjectCollection Projects { get; private set; }

        internal IEnumerable<WorkItem> WorkItems
        {
            get { return _workItems; }
        }

        public WorkItemCollection Query(string wiql, IDictionary context)
        {
            return new WorkItemCollection(new Query(this, wiql, context).RunQuery());
        }

        /// <summary>
        /// Reads the batch's work items in the batch's order.
        /// </summary>
        public WorkItemCollection Query(BatchReadParameterCollection batch, string wiql)
        {
            // The wiql argument is ignored and each work item comes back with all its fields,
            // while the real store takes the fields to read from the query.
            return new WorkItemCollection(batch.Select(parameter => GetWorkItem(parameter.Id)));
        }

        public WorkItem GetWorkItem(int id)
        {
            var stored = _workItems.FirstOrDefault(workItem => workItem.Id == id);
            if (stored == null)
            {
                // The real store throws DeniedOrNotExistException for an unknown id; this stub
                // throws ArgumentException.
                throw new ArgumentException(string.Format("Work item {0} does not exist.", id));
            }

            return new WorkItem(stored);
        }

        public QueryDefinition GetQueryDefinition(Guid id)
        {
            var definition = Projects.SelectMany(project => project.QueryHierarchy.Descendants()).OfType<QueryDefinition>().FirstOrDefault(query => query.Id == id);
            if (definition == null)
            {
                throw new ArgumentException(string.Format("Query {0} does not exist.", id));
            }

            return definition;
        }
    }

    public class ProjectCollection : List<Project>
    {
        public Project this[string name]
        {
            get { return this.First(project => project.Name == name); }
        }
    }

    public class Project
    {
        internal Project(string name, QueryFolder queryHierarchy)
        {
            Name = name;
            QueryHierarchy = queryHierarchy;
        }

        public string Name { get; private set; }

        public QueryFolder QueryHierarchy { get; private set; }
    }

    public enum QueryType
    {
        Invalid,
        List,
        OneHop,
        Tree
    }

    public abstract class QueryItem
    {
        protected QueryItem(XElement element)
        {
            Name = (string)element.Attribute("Name");
            var id = (string)element.Attribute("Id");
            Id = id != null ? Guid.Parse(id) : Guid.NewGuid();
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// A folder of saved queries, made from a Project or Folder element's Folder and Query elements.
    /// </summary>
    public class QueryFolder : QueryItem, IEnumerable<QueryItem>
    {
        private readonly List<QueryItem> _items = new List<QueryItem>();

        internal QueryFolder(XElement element) : base(element)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name == "Folder")
                {
                    _items.Add(new QueryFolder(child));
                }
                else if (child.Name == "Query")
                {
                    _items.Add(new QueryDefinition(child));
                }
            }
        }

        internal IEnumerable<QueryItem> Descendants()
        {
            return _items.SelectMany(item => new[] { item }.Concat(item is QueryFolder ? ((QueryFolder)item).Descendants() : new QueryItem[0]));
        }

        public IEnumerator<QueryItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class QueryDefinition : QueryItem
    {
        internal QueryDefinition(XElement element) : base(element)
        {
            QueryType queryType;
            QueryType = Enum.TryParse((string)element.Attribute("Type"), out queryType) ? queryType : QueryType.Invalid;
            QueryText = element.Value.Trim();
        }

        public QueryType QueryType { get; private set; }

        public string QueryText { get; private set; }
    }
}
