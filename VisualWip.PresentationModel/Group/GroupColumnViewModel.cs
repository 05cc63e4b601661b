/*
 * Wraps a group column for display, forwarding application, column and builder unchanged to the
 * shared column view-model base.
 */
using VisualWip.Core;
using VisualWip.Core.Columns;

namespace VisualWip.PresentationModel.Group
{
public class GroupColumnViewModel : ColumnViewModelBase
{
    public GroupColumnViewModel(Application application, GroupColumn column, IColumnBuilder columnBuilder)
        : base(application, column, columnBuilder)
    {
    }
}
}
