/*
 * Saves an application's persistence tree to an XML file and rebuilds such a tree from one, with
 * the file name coming from the injected selector. Persist writes the tree recursively: each
 * property becomes a Property element with Name, Type and Value, and each child becomes a Child
 * element with Name, Type, then its own properties and children. Load reads the same shape back
 * into a new tree, gives each node a factory that resolves its type from the Unity container, and
 * then passes the tree to the application.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using VisualWip.Core;

namespace VisualWip.Util
{
    public class FilePersistanceProvider : IPersistanceProvider
    {
        private IUnityContainer _container;
        private IFileNameSelector _fileNameSelector;

        public FilePersistanceProvider(IUnityContainer container, IFileNameSelector fileNameSelector)
        {
            _container = container;
            _fileNameSelector = fileNameSelector;
        }

        public bool CanPersist
        {
            get { return true; }
        }

        public bool CanLoad
        {
            get { return true; }
        }

        public void Persist(Application application)
        {
            var result = _fileNameSelector.SaveFileSelector();

            // A cancelled selection or a blank name ends saving without writing any file.
            if (!result.IsSelectionMade || string.IsNullOrWhiteSpace(result.FileName))
            {
                return;
            }
            
            var tree = application.Persist("Application");

            XElement el = new XElement("Application");

            AddProperties(tree, el);

            AddChildren(tree, el);

            var document = new XDocument();
            document.Add(el);
            document.Save(result.FileName);
        }

        public void Load(Application application)
        {
            FileNameSelectorResult fileSelection = _fileNameSelector.OpenFileSelector();

            if(!fileSelection.IsSelectionMade)
            {
                return;
            }

            // The root node takes the running application's own type, because Persist writes no
            // Type element for the root.
            var applicationType = application.GetType().AssemblyQualifiedName;
            var tree = new PersistenceTree("Application", applicationType, 
                () => Create(applicationType));

            XDocument document;
            // Prohibiting DTDs makes a document that declares one throw instead of being
            // processed, and the null resolver keeps external resources from being fetched.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(fileSelection.FileName, settings))
            {
                document = XDocument.Load(reader);
            }

            var root = document.Root;

            ReadProperties(root.Elements("Property"), tree);

            ReadChildren(root.Elements("Child"), tree);

            application.Load(tree);
        }

        /// <summary>
        /// This mirrors AddChildren and recurses to any depth. Each Child needs Name and Type
        /// sub-elements, because unlike properties a missing one is not defaulted and its Value
        /// access throws. The node's lambda resolves the type only when it is invoked.
        /// </summary>
        private void ReadChildren(IEnumerable<XElement> elements, PersistenceTree tree)
        {
            foreach(var child in elements)
            {
                var name = child.Element("Name").Value;
                var typeName = child.Element("Type").Value;

                var childTree = new PersistenceTree(name, typeName,
                    () => Create(typeName));

                tree.AddChild(childTree);

                ReadProperties(child.Elements("Property"), childTree);

                ReadChildren(child.Elements("Child"), childTree);
            }   
        }

        /// <summary>
        /// Turns each Property element back into a typed value, and missing sub-elements become
        /// empty strings. Only string, bool, Guid and 16, 32 or 64-bit integers are handled. Any
        /// other type name throws ArgumentException, including the empty Type written for a null
        /// value. Example: Type System.Int32 with Value 42 becomes a boxed int 42.
        /// </summary>
        private void ReadProperties(IEnumerable<XElement> elements, PersistenceTree tree)
        {
            foreach(var prop in elements)
            {
                var type = prop.Element("Type") != null ? prop.Element("Type").Value : string.Empty;
                var name = prop.Element("Name") != null ? prop.Element("Name").Value : string.Empty;
                var value = prop.Element("Value") != null ? prop.Element("Value").Value : string.Empty;

                if(type ==  "System.String")
                {
                    tree.Add(name, value);
                }
                else if(type == "System.Boolean")
                {
                    tree.Add(name, bool.Parse(value));
                }
                else if(type == "System.Guid")
                {
                    tree.Add(name, Guid.Parse(value));
                }
                else if(type == "System.Int32" || type == "System.Int64" || type == "System.Int16")
                {
                    // Type.GetType resolves these plain full names without an assembly because
                    // they are core library types.
                    tree.Add(name, Convert.ChangeType(value, Type.GetType(type)));
                }
                else
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Type: {0} is not handled", type));
                }
            }
        }

        /// <summary>
        /// Child types are written assembly-qualified so Type.GetType in Create can find types
        /// outside the core library.
        /// </summary>
        private void AddChildren(PersistenceTree tree, XElement parent)
        {
            foreach(var child in tree.Children)
            {
                var el = new XElement("Child", new XElement("Name", child.Name),
                    new XElement("Type", child.Type.AssemblyQualifiedName));

                AddProperties(child, el);

                AddChildren(child, el);

                parent.Add(el);
            }
        }

        /// <summary>
        /// Property types are written as FullName, the form that ReadProperties compares against. A
        /// null value is written with an empty Type and Value.
        /// </summary>
        private void AddProperties(PersistenceTree tree, XElement parent)
        {
            foreach(var kvp in tree.Properties)
            {
                var el = new XElement("Property", new XElement("Name", kvp.Key), 
                    new XElement("Type", kvp.Value != null ? kvp.Value.GetType().FullName : string.Empty),
                    new XElement("Value", kvp.Value != null ? kvp.Value.ToString() : string.Empty));
    
                parent.Add(el);
            }
        }

        /// <summary>
        /// Looks up the type by name and has the Unity container construct it, which injects its
        /// constructor dependencies. Every node factory built during Load calls this.
        /// </summary>
        public object Create(string typeName)
        {
	        return _container.Resolve(Type.GetType(typeName));
        }
    }
}
