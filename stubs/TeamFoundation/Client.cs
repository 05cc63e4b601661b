// Stand-in for the Team Foundation Server 2010 client and server (Microsoft.TeamFoundation.Client):
// the picker offers the first team project of the XML file that VISUALWIP_TFS_DATA names.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.Client
{
    public enum TeamProjectPickerMode
    {
        SingleProject
    }

    /// <summary>
    /// Asks for nothing: the signed-in user is the one running the program.
    /// </summary>
    public class UICredentialsProvider
    {
    }

    public class ProjectInfo
    {
        public string Name { get; set; }
    }

    public class TeamFoundationIdentity
    {
        public string DisplayName { get; set; }
    }

    public sealed class TeamProjectPicker : IDisposable
    {
        private const string DataVariable = "VISUALWIP_TFS_DATA";

        /// <summary>
        /// The arguments are ignored here.
        /// </summary>
        public TeamProjectPicker(TeamProjectPickerMode mode, bool disableCollectionChange, UICredentialsProvider credentialsProvider)
        {
            SelectedProjects = new ProjectInfo[0];
        }

        public TfsTeamProjectCollection SelectedTeamProjectCollection { get; private set; }

        public ProjectInfo[] SelectedProjects { get; private set; }

        /// <summary>
        /// Picks the file's first team project; Cancel when no file is named or it has no project.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // Unlike the real picker, which shows a modal dialog for choosing a server and
            // projects, this stub shows nothing and reads the file that the environment variable
            // names.
            var path = Environment.GetEnvironmentVariable(DataVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return DialogResult.Cancel;
            }

            var project = XDocument.Load(path).Root.Elements("Project").FirstOrDefault();
            if (project == null)
            {
                return DialogResult.Cancel;
            }

            SelectedTeamProjectCollection = new TfsTeamProjectCollection(new Uri(Path.GetFullPath(path)));
            SelectedProjects = new[] { new ProjectInfo { Name = (string)project.Attribute("Name") } };
            return DialogResult.OK;
        }

        public void Dispose()
        {
        }
    }

    public class TfsTeamProjectCollection
    {
        private WorkItemStore _workItemStore;

        public TfsTeamProjectCollection(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }

        public TeamFoundationIdentity AuthorizedIdentity { get; private set; }

        public void EnsureAuthenticated()
        {
            // The real method authenticates against the server; this stub contacts nothing and
            // records only the local user name.
            AuthorizedIdentity = new TeamFoundationIdentity { DisplayName = Environment.UserName };
        }

        public T GetService<T>() where T : class
        {
            if (typeof(T) == typeof(WorkItemStore))
            {
                return (_workItemStore ?? (_workItemStore = new WorkItemStore(Uri.LocalPath))) as T;
            }

            return null;
        }
    }

    public static class TfsTeamProjectCollectionFactory
    {
        public static TfsTeamProjectCollection GetTeamProjectCollection(Uri uri)
        {
            return new TfsTeamProjectCollection(uri);
        }
    }
}
