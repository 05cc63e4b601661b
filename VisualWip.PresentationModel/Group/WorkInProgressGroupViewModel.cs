using VisualWip.Core;
using VisualWip.Core.Columns;

namespace VisualWip.PresentationModel.Group
{
/// <summary>
/// A group frame around the columns of one work-in-progress limit.
/// </summary>
public class WorkInProgressGroupViewModel : GroupColumnViewModel
{
    public WorkInProgressGroupViewModel(Application application, WorkInProgressGroupColumn column, IColumnBuilder columnBuilder)
        : base(application, column, columnBuilder)
    {
    }
}
}
