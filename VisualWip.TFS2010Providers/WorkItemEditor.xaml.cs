/*
 * Window that hosts the work item form control and lets the user save one work item, refresh it
 * from the server, or reset their edits. SetWorkItem has to run before any button handler or the
 * closing handler, since every one of them reads the form control's Item. Save and refresh errors
 * are shown in a message box instead of propagating. Closing with unsaved changes asks whether to
 * save.
 */
namespace VisualWip.TFS2010Providers
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using Microsoft.TeamFoundation.WorkItemTracking.Client;
    using Microsoft.TeamFoundation.WorkItemTracking.Controls;
    using System.Windows.Controls.Ribbon;

    /// <summary>
    /// Interaction logic for WorkItemEditor.xaml
    /// </summary>
    public partial class WorkItemEditor : RibbonWindow
    {
        private readonly WorkItemFormControl _workItemFormControl;

        public WorkItemEditor()
        {
            this.InitializeComponent();
            _workItemFormControl = new WorkItemFormControl();
            WorkItemControlHost.Child = _workItemFormControl;
        }

        public void SetWorkItem(WorkItem workItem)
        {
            _workItemFormControl.Item = workItem;
            // For example, a Bug with Id 42 and title Crash gives "Bug: 42 Crash".
            Title = string.Format("{0}: {1} {2}", workItem.Type.Name, workItem.Id, workItem.Title);
        }

        private void SaveButtonClick(object sender, RoutedEventArgs e)
        {
            // A clean item is not sent to the server.
            if (!_workItemFormControl.Item.IsDirty)
            {
                return;
            }

            this.SaveWorkItem();
        }

        private void SaveWorkItem()
        {
            try
            {
                // Any exception is caught here, so both the button and the close prompt carry on
                // after a failed save.
                _workItemFormControl.Item.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error saving work item", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            try
            {
                _workItemFormControl.Item.SyncToLatest();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error refreshing work item", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ResetClick(object sender, RoutedEventArgs e)
        {
            _workItemFormControl.Item.Reset();
        }

        private void RibbonWindowClosing(object sender, CancelEventArgs e)
        {
            if (_workItemFormControl.Item.IsDirty)
            {
                var result = MessageBox.Show("Do you want to save the work item?", "Save work item", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                // Cancel keeps the window open. No closes the window and drops the edits. Yes
                // tries to save first.
                if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    // A failed save leaves the item dirty, so the window stays open with the edits.
                    this.SaveWorkItem();
                    e.Cancel = _workItemFormControl.Item.IsDirty;
                }
            }
        }
    }
}
