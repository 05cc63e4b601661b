/*
 * Holds a work item column's shared settings and stores them: the limit is written as a number,
 * while size and column type are written only by name and rebuilt from that name on load. Changing
 * the limit also announces HasWorkInProgressLimit, which is derived from it.
 */
namespace VisualWip.Core
{
    /// <summary>
    /// Settings of a column of work items: the size they are shown in, the column's type and its
    /// work-in-progress limit, where 0 means no limit.
    /// </summary>
    public abstract class WorkItemQuerySettingBase : Settings
    {
        private WorkItemSize _workItemSize;
        private ColumnType _columnType;
        private int _workInProgressLimit;

        protected WorkItemQuerySettingBase()
        {
            // One size strategy per settings object, never replaced after construction.
            SizeStratergy = new WorkItemSizeStratergy();
        }

        public WorkItemSize WorkItemSize
        {
            get { return _workItemSize; }
            set { Set(ref _workItemSize, value, () => WorkItemSize); }
        }

        public WorkItemSizeStratergy SizeStratergy { get; private set; }

        public ColumnType ColumnType
        {
            get { return _columnType; }
            set { Set(ref _columnType, value, () => ColumnType); }
        }

        public int WorkInProgressLimit
        {
            get { return _workInProgressLimit; }
            set
            {
                // Only a real change is announced, and HasWorkInProgressLimit is raised with it;
                // for example, going from 0 to 3 turns it true.
                if (value != _workInProgressLimit)
                {
                    Set(ref _workInProgressLimit, value, () => WorkInProgressLimit);
                    OnPropertyChanged(() => HasWorkInProgressLimit);
                }
            }
        }

        public bool HasWorkInProgressLimit
        {
            // Negative limits count as no limit as well.
            get { return WorkInProgressLimit > 0; }
        }

        public override PersistenceTree Persist(string name)
        {
            var tree = base.Persist(name);
            tree.Add(() => WorkInProgressLimit);
            // A null size writes no key; Load turns a null name back into a null size.
            if (WorkItemSize != null)
            {
                tree.Add("WorkItemSize", WorkItemSize.Name);
            }

            if (ColumnType != null)
            {
                tree.Add("ColumnType", ColumnType.Name);
            }

            return tree;
        }

        public override void Load(PersistenceTree settings)
        {
            base.Load(settings);
            WorkInProgressLimit = settings.Get(() => WorkInProgressLimit);
            var size = settings.Get<string>("WorkItemSize", null);
            // The rebuilt size equals WorkItemSize.Large and the others by name but is a new
            // object, so compare with Equals, not ==.
            WorkItemSize = size != null ? new WorkItemSize { Name = size } : null;
            var columnType = settings.Get<string>("ColumnType", null);
            ColumnType = columnType != null ? new ColumnType { Name = columnType } : null;
        }
    }
}
