/*
 * Column view model for rich text that exposes the column's document and refreshes it when its
 * settings change.
 */
namespace VisualWip.PresentationModel.Text
{
    using System.ComponentModel;
    using Core;
    using Core.Columns;

    public class RichTextColumnViewModel : ColumnViewModelBase
    {
        private readonly RichTextColumn _richTextColumn;

        public RichTextColumnViewModel(Application application, RichTextColumn column, IColumnBuilder columnBuilder) : base(application, column, columnBuilder)
        {
            _richTextColumn = column;
        }

        public string Document
        {
            get { return _richTextColumn.Settings.Document; }
        }

        protected override void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.SettingsPropertyChanged(sender, e);
            // The base class handles the change first. The same event args and the Document
            // property are then handed to the base's BubbleOnPropertyChanged.
            BubbleOnPropertyChanged(e, this, () => Document);
        }
    }
}
