/*
 * Event data carrying a window, set once in the constructor and read-only afterwards.
 */
using System;

namespace VisualWip.Core
{
    public class WindowsChangedEventHandlerArgs : EventArgs
    {
        public WindowsChangedEventHandlerArgs(Window newWindow)
        {
            NewWindow = newWindow;
        }

        public Window NewWindow { get; private set; }
    }
}
