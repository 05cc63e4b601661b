// Stand-in for the Team Foundation Server 2010 client's queries, run by the stand-in server on its
// own work items. It takes WIQL of the form SELECT ... FROM WorkItems|WorkItemLinks
// [WHERE [Field] = 'value' | @project | @me joined by AND] [ORDER BY ...]; anything else throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class Query
    {
        private static readonly Regex Statement = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(?<source>WorkItems|WorkItemLinks)(\s+WHERE\s+(?<where>.+?))?(\s+ORDER\s+BY\s+.+?)?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Condition = new Regex(@"\G\s*(?<and>AND\s+)?\[(?<field>[^\]]+)\]\s*=\s*('(?<value>(?:[^']|'')*)'|@(?<macro>\w+))\s*", RegexOptions.IgnoreCase);

        private readonly WorkItemStore _store;
        private readonly bool _isLinkQuery;
        private readonly List<KeyValuePair<string, string>> _conditions = new List<KeyValuePair<string, string>>();

        public Query(WorkItemStore store, string wiql, IDictionary context)
        {
            _store = store;
            var statement = Statement.Match(wiql ?? string.Empty);
            if (!statement.Success)
            {
                throw new InvalidOperationException("The query is not supported: " + wiql);
            }

            _isLinkQuery = statement.Groups["source"].Value.Equals("WorkItemLinks", StringComparison.OrdinalIgnoreCase);
            var where = statement.Groups["where"].Value;
            var position = 0;
            for (var condition = Condition.Match(where); condition.Success && position < where.Length; condition = condition.NextMatch())
            {
                if (condition.Groups["and"].Success != (position > 0))
                {
                    break;
                }

                _conditions.Add(new KeyValuePair<string, string>(condition.Groups["field"].Value, Value(condition, context)));
                position = condition.Index + condition.Length;
            }

            if (position < where.Length)
            {
                throw new InvalidOperationException("The query condition is not supported: " + where);
            }
        }

        private static string Value(Match condition, IDictionary context)
        {
            if (!condition.Groups["macro"].Success)
            {
                return condition.Groups["value"].Value.Replace("''", "'");
            }

            var macro = condition.Groups["macro"].Value.ToLowerInvariant();
            // Here @me is looked up in the context like any other macro and throws when absent,
            // whereas the real client resolves @me to the current user without it.
            if (context == null || !context.Contains(macro))
            {
                throw new InvalidOperationException("The query context has no @" + macro);
            }

            return Convert.ToString(context[macro]);
        }

        private bool Matches(WorkItem workItem)
        {
            return _conditions.All(condition => string.Equals(workItem.FieldText(condition.Key), condition.Value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The real client's RunQuery is public and returns a WorkItemCollection; this one is
        /// internal and returns a list, reached through WorkItemStore.Query and RunCountQuery.
        /// </summary>
        internal IEnumerable<WorkItem> RunQuery()
        {
            if (_isLinkQuery)
            {
                throw new InvalidOperationException("A link query runs with RunLinkQuery.");
            }

            return _store.WorkItems.Where(Matches).Select(workItem => new WorkItem(workItem)).ToList();
        }

        public int RunCountQuery()
        {
            return RunQuery().Count();
        }

        /// <summary>
        /// Each matching work item whose parent does not match is a root (SourceId 0), followed
        /// depth-first by all its children.
        /// </summary>
        public WorkItemLinkInfo[] RunLinkQuery()
        {
            if (!_isLinkQuery)
            {
                throw new InvalidOperationException("A query of work items runs with WorkItemStore.Query.");
            }

            var matching = _store.WorkItems.Where(Matches).ToList();
            var links = new List<WorkItemLinkInfo>();
            foreach (var root in matching.Where(workItem => matching.All(parent => parent.Id != workItem.ParentId)))
            {
                AddLinks(links, 0, root);
            }

            return links.ToArray();
        }

        private void AddLinks(List<WorkItemLinkInfo> links, int sourceId, WorkItem target)
        {
            links.Add(new WorkItemLinkInfo { SourceId = sourceId, TargetId = target.Id });
            foreach (var child in _store.WorkItems.Where(workItem => workItem.ParentId == target.Id))
            {
                AddLinks(links, target.Id, child);
            }
        }
    }

    public struct WorkItemLinkInfo
    {
        public int SourceId { get; set; }

        public int TargetId { get; set; }
    }

    public class BatchReadParameter
    {
        public BatchReadParameter(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }

    public class BatchReadParameterCollection : List<BatchReadParameter>
    {
        public bool Contains(int id)
        {
            return this.Any(parameter => parameter.Id == id);
        }
    }
}
