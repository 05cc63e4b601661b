/*
 * A board window's name and main-window flag, written into a persistence tree and read back.
 */
namespace VisualWip.Core
{
    public class Window : IPersistable
    {
        public string WindowName { get; set; }

        public bool IsMainWindow { get; set; }

        public PersistenceTree Persist(string name)
        {
            var tree = new PersistenceTree(name, this);
            tree.Add(() => WindowName);
            tree.Add(() => IsMainWindow);
            return tree;
        }

        public void Load(PersistenceTree settings)
        {
            // Reads the two values Persist wrote; keep both methods in step.
            WindowName = settings.Get(() => WindowName);
            IsMainWindow = settings.Get(() => IsMainWindow);
        }
    }
}
