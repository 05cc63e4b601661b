// Stand-in for the Team Foundation Server 2010 work item form: a property grid over the work item,
// where its title, description and state can be edited.
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.WorkItemTracking.Controls
{
    public class WorkItemFormControl : UserControl
    {
        private readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill };

        public WorkItemFormControl()
        {
            Controls.Add(_grid);
        }

        public WorkItem Item
        {
            get { return (WorkItem)_grid.SelectedObject; }
            set { _grid.SelectedObject = value; }
        }
    }
}
