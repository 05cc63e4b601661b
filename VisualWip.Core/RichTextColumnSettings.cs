namespace VisualWip.Core
{
    /// <summary>
    /// Settings of a text column; Document is a FlowDocument as XAML text, empty at first.
    /// </summary>
    public class RichTextColumnSettings : Settings
    {
        private string _document = "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" />";

        public string Document
        {
            get { return _document; }
            set { Set(ref _document, value, () => Document); }
        }

        public override PersistenceTree Persist(string name)
        {
            var tree = base.Persist(name);
            tree.Add(() => Document);
            return tree;
        }

        public override void Load(PersistenceTree settings)
        {
            base.Load(settings);
            Document = settings.Get(() => Document);
        }
    }
}
