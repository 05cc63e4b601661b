/*
 * Connects to one team project that the user picks in the Team Foundation project picker dialog.
 * It then exposes the work item store, the chosen project and the signed-in user's display name.
 * Until a connection succeeds, IsConnected is false and ConnectedAs is empty.
 */
using System;
using System.Security;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace VisualWip.TFS2010Providers {
	public class TfsConnection {
		private Project _teamProject;
		private WorkItemStore _workItemStore;

        public TfsConnection()
		{
			ConnectedAs = String.Empty;
		}

		public Project TeamProject {
			get { return _teamProject; }
		}

		public WorkItemStore WorkItemStore {
			get { return _workItemStore; }
		}

		public bool IsConnected { get; private set; }
		public String ConnectedAs { get; private set; }

		public void Connect() {
			using (var teamProjectPicker = new TeamProjectPicker(TeamProjectPickerMode.SingleProject, false, new UICredentialsProvider())) {
				// Cancelling the dialog leaves every property as it was.
				if (teamProjectPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					var teamProjectCollection = TfsTeamProjectCollectionFactory.GetTeamProjectCollection(teamProjectPicker.SelectedTeamProjectCollection.Uri);
					teamProjectCollection.EnsureAuthenticated();
					ConnectedAs = teamProjectCollection.AuthorizedIdentity.DisplayName;
					IsConnected = true;
					_workItemStore = teamProjectCollection.GetService<WorkItemStore>();
					// The store is read through its property, so this step must follow the store
					// assignment. Only the first selected project is used.
					_teamProject = WorkItemStore.Projects[teamProjectPicker.SelectedProjects[0].Name];
				}
			}
		}
	}
}
