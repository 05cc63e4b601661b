namespace VisualWip.Core.Columns
{
    /// <summary>
    /// A frame with a header, drawn around the columns placed inside it.
    /// </summary>
    public class GroupColumn : Column
    {
    }
}
