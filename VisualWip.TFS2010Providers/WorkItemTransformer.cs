/*
 * Converts TFS work items into the application's own WorkItem type, either as a flat list or as a
 * tree rebuilt from link records. The tree build pairs links[i] with workItems[i]. It relies on
 * each root's descendants following that root before the next root appears.
 */
using System.Collections.ObjectModel;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace VisualWip.TFS2010Providers {
	public class WorkItemTransformer {
		public static VisualWip.Core.WorkItem TransformWorkItem(WorkItem workItem, TfsWorkItemWorkProvider workItemWorkProvider) {
			var workItemCore = new VisualWip.Core.WorkItem();
            workItemCore.TypeName = workItem.Type.Name;
			workItemCore.Id = workItem.Id.ToString();
            workItemCore.Title = workItem.Title;
            workItemCore.Description = workItem.Description;
            workItemCore.State = workItem.State;
			foreach (Microsoft.TeamFoundation.WorkItemTracking.Client.Field field in workItem.Fields) {
                workItemCore.Fields.Add(field.Name, field.Value);
			}
			// The provider is the one that opens the item when it is double-clicked.
			workItemCore.Behaviors.Add(new VisualWip.Core.OpenWorkItemBehavior { WorkItem = workItemCore, Provider = workItemWorkProvider });
			return workItemCore;
		}

		public static Collection<VisualWip.Core.WorkItem> Transform(WorkItemCollection workItemCollection, TfsWorkItemWorkProvider workItemWorkProvider) {
			var result = new Collection<VisualWip.Core.WorkItem>();
			foreach (WorkItem workItem in workItemCollection) {
				result.Add(TransformWorkItem(workItem, workItemWorkProvider));
			}
			return result;
		}

		public static Collection<VisualWip.Core.WorkItem> BuildHierarchy(WorkItemLinkInfo[] links, WorkItemCollection workItems, TfsWorkItemWorkProvider workItemWorkProvider) {
			var result = new Collection<VisualWip.Core.WorkItem>();

			for (var i = 0; i < links.Length; i++) {
				if (!HasParent(links[i])) {
					var workItemCore = TransformWorkItem(workItems[i], workItemWorkProvider);
					result.Add(workItemCore);

					AddChildren(links, i, workItems, workItemCore, workItemWorkProvider);
				}
			}
			return result;
		}

		private static void AddChildren(WorkItemLinkInfo[] links, int index, WorkItemCollection workItems, VisualWip.Core.WorkItem parentWorkItem, TfsWorkItemWorkProvider workItemWorkProvider) {
			// Scans forward from the parent and stops at the next root, attaching records whose
			// SourceId is the parent's id and recursing into each. For links
			// (0→5),(5→7),(7→8),(5→9),(0→11): 5 gets 7, 7 gets 8, then 5 gets 9, and 11 starts a
			// new root.
			for (int i = index + 1; i < links.Length; i++) {
				if (HasParent(links[i])) {
					if (MatchingParent(links[i], parentWorkItem)) {
						var workItemCore = TransformWorkItem(workItems[i], workItemWorkProvider);
						parentWorkItem.Children.Add(workItemCore);

						AddChildren(links, i, workItems, workItemCore, workItemWorkProvider);
					}
				} else {
					break;
				}
			}
		}

		private static bool MatchingParent(WorkItemLinkInfo childLinkInfo, VisualWip.Core.WorkItem parentWorkItem) {
			// The core Id is the TFS id as a string, so the match compares strings.
			return childLinkInfo.SourceId.ToString() == parentWorkItem.Id;
		}

		private static bool HasParent(WorkItemLinkInfo workItemLinkInfo) {
			// A SourceId of 0 marks a top-level record.
			return workItemLinkInfo.SourceId > 0;
		}
	}
}
