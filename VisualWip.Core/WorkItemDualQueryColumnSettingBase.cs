namespace VisualWip.Core
{
    /// <summary>
    /// One Kanban stage in two halves sharing one limit: FirstQuery gives the items in progress,
    /// SecondQuery the items finished in this stage.
    /// </summary>
    public abstract class WorkItemDualQueryColumnSettingBase : WorkItemQuerySettingBase
    {
        private IQuery _firstQuery;
        private IQuery _secondQuery;

        public IQuery FirstQuery
        {
            get { return _firstQuery; }
            set { Set(ref _firstQuery, value, () => FirstQuery); }
        }

        public IQuery SecondQuery
        {
            get { return _secondQuery; }
            set { Set(ref _secondQuery, value, () => SecondQuery); }
        }

        public override PersistenceTree Persist(string name)
        {
            var tree = base.Persist(name);
            AddChild(tree, "FirstQuery", FirstQuery);
            AddChild(tree, "SecondQuery", SecondQuery);
            return tree;
        }

        public override void Load(PersistenceTree settings)
        {
            base.Load(settings);
            FirstQuery = LoadChild(settings, "FirstQuery", FirstQuery);
            SecondQuery = LoadChild(settings, "SecondQuery", SecondQuery);
        }
    }
}
