/*
 * Pairs an application window with its position in the window list, so a settings dialog can show
 * the window's name and store its index.
 */
namespace VisualWip.PresentationModel
{
    using Core;

    public class WindowNameViewModel
    {
        private readonly int _index;
        private readonly Window _window;

        public WindowNameViewModel(Window window, int index)
        {
            _window = window;
            _index = index;
        }

        public int Index
        {
            get { return _index; }
        }

        public string WindowName
        {
            get { return _window.WindowName; }
        }

        public Window Window
        {
            get { return _window; }
        }
    }
}
