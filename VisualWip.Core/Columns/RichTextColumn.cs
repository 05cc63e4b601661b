/*
 * Column that shows rich text; its Settings getter casts, so the column needs
 * RichTextColumnSettings.
 */
namespace VisualWip.Core.Columns
{
    public class RichTextColumn : Column
    {
        public new RichTextColumnSettings Settings
        {
            get { return (RichTextColumnSettings)base.Settings; }
            set { base.Settings = value; }
        }
    }
}
