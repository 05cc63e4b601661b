/*
 * Checks that building a rich-text column shows the settings dialog with the rich-text settings
 * view model, and that the column is added only when the dialog answers true: one column for true,
 * none for false or null.
 */
using System.Linq;
using Unity;
using VisualWip.Core;
using VisualWip.Core.Columns;
using VisualWip.PresentationModel;
using VisualWip.PresentationModel.Text;
using Xunit;

namespace VisualWip.Tests
{
    public class ColumnBuilderTests
    {
        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        [InlineData(null, 0)]
        public void ColumnIsAddedOnlyWhenTheDialogAnswersOk(bool? answer, int added)
        {
            var dialog = new AnsweringSettingsWindow(answer);
            var container = TestBoard.Container(dialog);

            container.Resolve<IColumnBuilder>().Build<RichTextColumnSettings, RichTextColumn>();

            Assert.IsType<RichTextColumnSettingsViewModel>(dialog.DataContext);
            Assert.Equal(added, container.Resolve<Application>().Columns.OfType<RichTextColumn>().Count());
        }
    }
}
