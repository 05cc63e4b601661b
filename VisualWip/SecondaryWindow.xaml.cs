using System.Windows;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for SecondaryWindow.xaml
    /// </summary>
    public partial class SecondaryWindow : Window
    {
        /// <summary>
        /// Shows the board in a separate window; the Board binds to whatever DataContext this
        /// window is given.
        /// </summary>
        public SecondaryWindow()
        {
            InitializeComponent();
        }
    }
}
