using System;

namespace VisualWip.Core
{
    /// <summary>
    /// Stored settings for a web page panel; adds only the page address.
    /// </summary>
    public class WebBrowserSettings : Settings
    {
        /// <summary>
        /// Null until assigned; nothing here sets a default.
        /// </summary>
        public Uri Uri { get; set; }
        public WebBrowserSettings()
        {
        }
    }
}
