/*
 * Lets XAML bind ICommands to right-click, double-click and left-button drag on a UIElement
 * through three attached properties. Each property's change callback subscribes its mouse event
 * handler when a command is first set and unsubscribes it when the command is cleared. Swapping
 * one non-null command for another keeps the single subscription. The handlers read the command
 * back from the sender when the event fires, so they run whichever command is set at that moment.
 * The move command receives the element as its parameter; the right-click and double-click
 * commands execute with null.
 */
namespace VisualWip.PresentationModel
{
    using System.Windows;
    using System.Windows.Input;

    public static class MouseBehavior
    {
        /// <summary>
        /// Registered under the name RightClick, so XAML resolves it through the GetRightClick and
        /// SetRightClick accessors; the change callback manages the event subscription.
        /// </summary>
        public static DependencyProperty RightClickCommandProperty =
            DependencyProperty.RegisterAttached("RightClick", typeof (ICommand), typeof (MouseBehavior),
                                                new FrameworkPropertyMetadata(null,
                                                                              RightClickChanged));

        /// <summary>
        /// Registered as DoubleClick; its callback hooks MouseDown, and the handler filters the
        /// clicks.
        /// </summary>
        public static DependencyProperty DoubleClickCommandProperty =
            DependencyProperty.RegisterAttached("DoubleClick", typeof (ICommand), typeof (MouseBehavior),
                                                new FrameworkPropertyMetadata(null,
                                                                              DoubleClickChanged));

        /// <summary>
        /// Registered as Move; its callback hooks PreviewMouseMove, so moves are seen before child
        /// elements handle them.
        /// </summary>
        public static DependencyProperty MoveCommandProperty =
            DependencyProperty.RegisterAttached("Move", typeof (ICommand), typeof (MouseBehavior),
                                                new FrameworkPropertyMetadata(null,
                                                                              MoveChanged));

        /// <summary>
        /// Only the null-to-command and command-to-null transitions touch the subscription, which
        /// keeps the handler from being added twice. Replacing one command with another leaves the
        /// handler in place, and the handler then reads the new command. A target that is not a
        /// UIElement is ignored.
        /// </summary>
        private static void MoveChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var element = target as UIElement;
            if (element != null)
            {
                if (e.NewValue != null && e.OldValue == null)
                {
                    element.PreviewMouseMove += element_PreviewMouseMove;
                }
                else if (e.NewValue == null && e.OldValue != null)
                {
                    element.PreviewMouseMove -= element_PreviewMouseMove;
                }
            }
        }

        /// <summary>
        /// Fires on every preview mouse move while the left button is held, so the command runs
        /// many times during one drag, each time with the element as its parameter.
        /// </summary>
        private static void element_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var element = (UIElement) sender;
                var command = (ICommand) element.GetValue(MoveCommandProperty);
                command.Execute(sender);
            }
        }

        /// <summary>
        /// Setting null here removes the PreviewMouseMove subscription through MoveChanged.
        /// </summary>
        public static void SetMove(DependencyObject target, ICommand value)
        {
            target.SetValue(MoveCommandProperty, value);
        }

        public static ICommand GetMove(DependencyObject target)
        {
            return (ICommand) target.GetValue(MoveCommandProperty);
        }

        public static void SetRightClick(DependencyObject target, ICommand value)
        {
            target.SetValue(RightClickCommandProperty, value);
        }

        public static ICommand GetRightClick(DependencyObject target)
        {
            return (ICommand) target.GetValue(RightClickCommandProperty);
        }

        public static void SetDoubleClick(DependencyObject target, ICommand value)
        {
            target.SetValue(DoubleClickCommandProperty, value);
        }

        public static ICommand GetDoubleClick(DependencyObject target)
        {
            return (ICommand) target.GetValue(DoubleClickCommandProperty);
        }

        /// <summary>
        /// Hooks MouseRightButtonUp, so the command runs when the right button is released, not
        /// when it is pressed.
        /// </summary>
        private static void RightClickChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var element = target as UIElement;
            if (element != null)
            {
                if (e.NewValue != null && e.OldValue == null)
                {
                    element.MouseRightButtonUp += element_MouseRightButtonUp;
                }
                else if (e.NewValue == null && e.OldValue != null)
                {
                    element.MouseRightButtonUp -= element_MouseRightButtonUp;
                }
            }
        }

        /// <summary>
        /// Uses MouseDown rather than a dedicated double-click event; the handler picks out the
        /// second click by its count.
        /// </summary>
        private static void DoubleClickChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var element = target as UIElement;
            if (element != null)
            {
                if (e.NewValue != null && e.OldValue == null)
                {
                    element.MouseDown += element_MouseDown;
                }
                else if (e.NewValue == null && e.OldValue != null)
                {
                    element.MouseDown -= element_MouseDown;
                }
            }
        }

        /// <summary>
        /// MouseDown is raised for any button, and ClickCount counts rapid successive presses. A
        /// triple click raises counts 1, 2 and 3, so the command runs once, on the second press.
        /// </summary>
        private static void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                var element = (UIElement) sender;
                var command = (ICommand) element.GetValue(DoubleClickCommandProperty);
                command.Execute(null);
            }
        }

        /// <summary>
        /// Runs on every right-button release, with a null parameter.
        /// </summary>
        private static void element_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement) sender;
            var command = (ICommand) element.GetValue(RightClickCommandProperty);
            command.Execute(null);
        }
    }
}
