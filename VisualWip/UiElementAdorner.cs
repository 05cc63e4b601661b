/*
 * Hosts one child element in an adorner over another element. The child is added as the adorner's
 * only visual child, measured against whatever space is offered and arranged over the final size,
 * while the adorner itself asks for the adorned element's rendered size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace VisualWip
{
    /// <summary>
    /// Shows an element over the adorned element, at the adorned element's size.
    /// </summary>
    public class UiElementAdorner<T> : Adorner where T : UIElement
    {
        private readonly T _child;

        public UiElementAdorner(UIElement adornedElement, T child) : base(adornedElement)
        {
            _child = child;
            AddVisualChild(_child);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is not checked, since the count is always one.
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
