/*
 * A settings window that exposes its dialog behaviour through ISettingsWindow, so callers can set
 * its data context, show it modally and read the outcome. The OK button sets DialogResult to true,
 * which closes the modal window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VisualWip.PresentationModel;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for ColumnSettingsWindow.xaml
    /// </summary>
    public partial class ColumnSettingsWindow : Window, ISettingsWindow
    {
        public ColumnSettingsWindow()
        {
            InitializeComponent();
        }

        #region ISettingsWindow Members

        /// <summary>
        /// Forwards to Window.ShowDialog; closing the window any way other than OK returns false.
        /// </summary>
        Nullable<bool> ISettingsWindow.ShowDialog()
        {
            return this.ShowDialog();
        }

        object ISettingsWindow.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }

        /// <summary>
        /// The interface gives read-only access.
        /// </summary>
        Nullable<bool> ISettingsWindow.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
        }

        #endregion

        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog closes it.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
