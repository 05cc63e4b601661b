namespace VisualWip.Core
{
    /// <summary>
    /// A query that a work item provider knows how to run.
    /// </summary>
    public interface IQuery
    {
    }
}
