/*
 * Keeps a browser address setting, stored through the inherited Set helper, and saves and restores
 * it as a string under the "Uri" key of a PersistenceTree.
 */
using System;

namespace VisualWip.Core
{
    public class WebBrowserSettings : Settings
    {
        private Uri _uri;

        public Uri Uri
        {
            get { return _uri; }
            set { Set(ref _uri, value, () => Uri); }
        }

        public WebBrowserSettings()
        {
        }

        public override PersistenceTree Persist(string name)
        {
            var tree = base.Persist(name);
            // A null Uri writes no key, so Load later reads the null default.
            if (Uri != null)
            {
                tree.Add("Uri", Uri.ToString());
            }

            return tree;
        }

        public override void Load(PersistenceTree settings)
        {
            base.Load(settings);
            var uri = settings.Get<string>("Uri", null);
            // A missing key resets Uri to null, while a malformed string makes the Uri constructor
            // throw.
            Uri = uri != null ? new Uri(uri) : null;
        }
    }
}
