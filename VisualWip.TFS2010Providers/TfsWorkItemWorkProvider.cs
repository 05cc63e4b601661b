/*
 * Adapts a Team Foundation connection to the application's work item provider contract. Store and
 * project access connect on demand and throw when no connection can be made. Queries of this
 * provider's WorkItemQueryBase type run against it, and other queries yield nothing. Each
 * transformed item carries an open behavior, which GetCommand turns into a command that opens the
 * item editor.
 */
using System.Collections;
using System.Collections.ObjectModel;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using VisualWip.Core;
using VisualWip.PresentationModel;

namespace VisualWip.TFS2010Providers {
	public class TfsWorkItemWorkProvider : IWorkItemProvider, IWorkItemBehaviorToCommandProvider {
		public TfsWorkItemWorkProvider() {
            QueryContext = new Hashtable();
            Connection = new TfsConnection();
		}

        public TfsConnection Connection { get; protected set; }

        public Hashtable QueryContext { get; protected set; }

        public WorkItemStore WorkItemStore
        {
            get
            {
                CheckForConnection();
                return Connection.WorkItemStore;
            }
        }

        public Project TeamProject
        {
            get
            {
                CheckForConnection();
                return Connection.TeamProject;
            }
        }

        public void Connect()
        {
            if (Connection.IsConnected)
            {
                return;
            }
            Connection.Connect();
            if (Connection.IsConnected)
            {
                // These entries supply the values for the @project and @me macros in query text.
                // The early return above keeps them from being added twice, which Hashtable.Add
                // would reject.
                QueryContext.Add("project", Connection.TeamProject.Name);
                QueryContext.Add("me", Connection.ConnectedAs);
            }
        }

        public bool IsConnected
        {
            get
            {
                return Connection.IsConnected;
            }
        }

        public Collection<Core.WorkItem> GetWork(IQuery query)  {
            var tfsQuery = query as WorkItemQueryBase;
            if (tfsQuery != null) {
                return tfsQuery.GetWork(this);
            }
            return new Collection<Core.WorkItem>();
        }

		public int GetWorkCount(IQuery query) {
			var tfsQuery = query as WorkItemQueryBase;
			if (tfsQuery != null)
			{
				return tfsQuery.GetWorkCount(this);
			}
			return 0;
		}

		public Core.WorkItem GetWorkItem(string id) {
			int workItemId;
			// A non-numeric id such as "abc" yields a NoWorkItem instead of a store lookup.
			if (int.TryParse(id, out workItemId)) {
				return WorkItemTransformer.TransformWorkItem(WorkItemStore.GetWorkItem(workItemId), this);
			}
			return new NoWorkItem();
		}

		/// <summary>
		/// Connects lazily, which may show the project picker. It throws
		/// NoWorkItemProviderConnectionException when that fails or is cancelled.
		/// </summary>
		private void CheckForConnection()
		{
			if (!IsConnected)
			{
				Connect();
			}

			if (!IsConnected)
			{
				throw new NoWorkItemProviderConnectionException("Could not connect to Team Foundation Server");
			}
		}

		public System.Windows.Input.ICommand GetCommand(IWorkItemBehavior workItemBehavior) {
			var openWorkItemBehavior = workItemBehavior as OpenWorkItemBehavior;
			if (openWorkItemBehavior != null) {
				return new RelayCommand(param => OpenWorkItem(openWorkItemBehavior.WorkItem));
			} 
			// Any other behavior gets a command that can never execute.
			return new RelayCommand(param => {}, param => false);
		}

		public void OpenWorkItem(Core.WorkItem workItem) {
			var editor = new WorkItemEditor();
			// Id must parse as an integer, as TransformWorkItem sets it from the TFS id.
			editor.SetWorkItem(WorkItemStore.GetWorkItem(int.Parse(workItem.Id)));
			editor.Show();
		}
	}
}
