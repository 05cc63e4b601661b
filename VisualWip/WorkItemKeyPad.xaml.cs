using System.Windows;
using System.Windows.Controls;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for WorkItemKeyPad.xaml
    /// </summary>
    public partial class WorkItemKeyPad : UserControl
    {
        /// <summary>
        /// Placeholder control whose layout root is an empty grid.
        /// </summary>
        public WorkItemKeyPad()
        {
            InitializeComponent();
        }
    }
}
