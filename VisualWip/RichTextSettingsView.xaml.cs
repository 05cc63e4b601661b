/*
 * Lets a user edit a rich text column's document. On load, the view model's XAML string is parsed
 * into the RichTextBox. When the box loses focus, its FlowDocument is serialized back to XAML and
 * stored in the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using VisualWip.PresentationModel.Text;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for RichTextSettingsView.xaml
    /// </summary>
    public partial class RichTextSettingsView : UserControl
    {
        public RichTextSettingsView()
        {
            InitializeComponent();
        }

        private void RichTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            RichTextColumnSettingsViewModel viewModel = DataContext as RichTextColumnSettingsViewModel;
            if (viewModel != null)
            {
                // The document is copied back only on focus loss, so edits are in the view model
                // only after the box has lost focus.
                viewModel.Document = XamlWriter.Save(richTextBox.Document);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RichTextColumnSettingsViewModel viewModel = DataContext as RichTextColumnSettingsViewModel;
            if (viewModel != null)
            {
                // The cast uses as, which gives null if the parsed XAML root is not a
                // FlowDocument.
                richTextBox.Document =  XamlReader.Parse(viewModel.Document) as System.Windows.Documents.FlowDocument;
            }
        }
    }
}
