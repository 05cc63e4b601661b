/*
 * Adds the Availibility flag and one query to the shared column settings; both are stored after
 * the base class's values and loaded back in that same order.
 */
namespace VisualWip.Core
{
    /// <summary>
    /// A column fed by one query; with Availibility the free places under the limit show as
    /// available slots.
    /// </summary>
    public class WorkItemSingleQuerySetting : WorkItemQuerySettingBase
    {
        private bool _availibility;
        private IQuery _firstQuery;

        public bool Availibility
        {
            get { return _availibility; }
            set { Set(ref _availibility, value, () => Availibility); }
        }

        public IQuery FirstQuery
        {
            get { return _firstQuery; }
            set { Set(ref _firstQuery, value, () => FirstQuery); }
        }

        public override PersistenceTree Persist(string name)
        {
            var tree = base.Persist(name);
            // Availibility is stored as a plain value; the query goes in through AddChild.
            tree.Add(() => Availibility);
            AddChild(tree, "FirstQuery", FirstQuery);
            return tree;
        }

        public override void Load(PersistenceTree settings)
        {
            base.Load(settings);
            // Loading mirrors Persist: base values first, then the flag, then the query.
            Availibility = settings.Get(() => Availibility);
            FirstQuery = LoadChild(settings, "FirstQuery", FirstQuery);
        }
    }
}
