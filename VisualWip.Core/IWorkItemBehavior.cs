namespace VisualWip.Core
{
    /// <summary>
    /// Something a work item can do; Provider is the object that knows how to do it.
    /// </summary>
    public interface IWorkItemBehavior
    {
        object Provider { get; }
    }
}
