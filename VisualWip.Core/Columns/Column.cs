namespace VisualWip.Core.Columns
{
    /// <summary>
    /// A part of the board; what it shows and where it stands are in its settings.
    /// </summary>
    public class Column : IPersistable
    {
        public Settings Settings { get; set; }

        public virtual void Refresh()
        {
        }

        public PersistenceTree Persist(string name)
        {
            var tree = new PersistenceTree(name, this);
            tree.AddChild(Settings.Persist("Settings"));
            return tree;
        }

        public void Load(PersistenceTree settings)
        {
            var settingsTree = settings.Child("Settings");
            var loaded = (Settings)settingsTree.Create();
            loaded.Load(settingsTree);
            Settings = loaded;
        }
    }
}
