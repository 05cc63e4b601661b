/*
 * Chooses a data template for a work item by its size name. It looks up an application resource
 * keyed by that name followed by WorkItemView, so a size named Large uses LargeWorkItemView. Items
 * that are not work items, or sizes without a matching resource, fall back to the default
 * selection.
 */
namespace VisualWip.PresentationModel
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using WorkItem;

    public class WorkItemSizeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var workItem = item as WorkItemViewModel;
            if (workItem != null)
            {
                var keyAsString = string.Format(CultureInfo.InvariantCulture, "{0}WorkItemView", workItem.Size);
                var template = Application.Current.TryFindResource(keyAsString) as DataTemplate;
                if (template != null) return template;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
