/*
 * Writes itself into a named persistence tree and reads itself back.
 */
namespace VisualWip.Core
{
    public interface IPersistable
    {
        PersistenceTree Persist(string name);

        void Load(PersistenceTree settings);
    }
}
