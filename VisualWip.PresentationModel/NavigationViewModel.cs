/*
 * Holds one settable Uri string and raises no change notification.
 */
using System;

namespace VisualWip.PresentationModel
{
    public class NavigationViewModel
    {
        public String Uri { get; set; }
    }
}
