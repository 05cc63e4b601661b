/*
 * Shows a rich text column's stored XAML document. The view follows its DataContext and subscribes
 * to the current RichTextColumnViewModel's PropertyChanged event. It rebuilds the displayed
 * FlowDocument whenever that view model changes. When the DataContext becomes anything else, it
 * unsubscribes and forgets the view model.
 */
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using VisualWip.PresentationModel.Text;

namespace VisualWip
{
    /// <summary>
    /// Interaction logic for RichTextViewer.xaml
    /// </summary>
    public partial class RichTextViewer
    {
        private RichTextColumnViewModel _textColumn;

        public RichTextViewer()
        {
            InitializeComponent();
        }

        private void UserControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is RichTextColumnViewModel)
            {
                // Detaching from the previous view model keeps it from updating this control after
                // the DataContext has moved on.
                if (_textColumn != null)
                    _textColumn.PropertyChanged -= TextColumnPropertyChanged;
                _textColumn = e.NewValue as RichTextColumnViewModel;
                // The text is rendered right away, because the subscription below only reacts to
                // later changes.
                UpdateText();
                _textColumn.PropertyChanged += TextColumnPropertyChanged;
            }
            else
            {
                if (_textColumn != null)
                    _textColumn.PropertyChanged -= TextColumnPropertyChanged;
                _textColumn = null;
            }
        }

        private void TextColumnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change, not just Document, triggers a full reparse of the document.
            UpdateText();
        }

        private void UpdateText()
        {
            StringReader stringReader = new StringReader(_textColumn.Document);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            // Unlike the settings view, this is a hard cast, so a root that is not a FlowDocument
            // throws an exception instead of giving null.
            TextViewer.Document = (System.Windows.Documents.FlowDocument)XamlReader.Load(xmlReader);
        }
    }
}
