/*
 * Hosts the main window, whose DataContext is set by App when the core application reports its
 * main window.
 */
using System.Windows;
using System.Windows.Controls.Ribbon;
using VisualWip.Core;
using VisualWip.PresentationModel;

namespace VisualWip
{
    public partial class MainWindow
    {

        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
