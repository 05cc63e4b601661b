/*
 * A group column kind that adds nothing to GroupColumn itself.
 */
namespace VisualWip.Core.Columns
{
    public class WorkInProgressGroupColumn : GroupColumn
    {
    }
}
