/*
 * A work item as shown on the board: main text fields, other fields by name, child items and
 * behaviors.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VisualWip.Core
{
    public class WorkItem
    {
        /// <summary>
        /// The collections are made here and can't be replaced, so they start non-null and callers
        /// add to them.
        /// </summary>
        public WorkItem()
        {
            Fields = new Dictionary<string, object>();
            Children = new Collection<WorkItem>();
            Behaviors = new Collection<IWorkItemBehavior>();
        }

        public string Id { get; set; }

        public string TypeName { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string State { get; set; }

        public Dictionary<string, object> Fields { get; private set; }

        public Collection<WorkItem> Children { get; private set; }

        public Collection<IWorkItemBehavior> Behaviors { get; private set; }
    }
}
