namespace VisualWip.Core.Columns
{
    /// <summary>
    /// Shows the web page of its settings' Uri.
    /// </summary>
    public class UriColumn : Column
    {
        public new WebBrowserSettings Settings
        {
            get { return (WebBrowserSettings)base.Settings; }
            set { base.Settings = value; }
        }
    }
}
