/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined content.
 */
using System.Windows.Controls;
namespace VisualWip
{
    public partial class VisualControlGroup : UserControl
    {
        public VisualControlGroup()
        {
            InitializeComponent();
        }
    }
}
