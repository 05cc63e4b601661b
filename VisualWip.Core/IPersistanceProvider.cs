namespace VisualWip.Core
{
    /// <summary>
    /// Saves and loads a whole board; callers check CanPersist or CanLoad first.
    /// </summary>
    public interface IPersistanceProvider
    {
        bool CanPersist { get; }

        bool CanLoad { get; }

        void Persist(Application application);

        void Load(Application application);
    }
}
