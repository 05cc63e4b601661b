/*
 * Settings view model for a doing-done column. The dual-query base builds the two query trees and
 * writes the picked queries into the column, so this class only adds a window title and carries
 * the display-fields-only option to both queries.
 */
namespace VisualWip.TFS2010Providers
{
    using Microsoft.TeamFoundation.WorkItemTracking.Client;
    using VisualWip.Common;
    using VisualWip.Core;
    using VisualWip.Core.Columns;
    using VisualWip.Core.Interfaces;

    public class TfsWorkDoingDoneSettingsViewModel : TfsWorkDualQuerySettingsViewModelBase<WorkDoingDoneColumn>
    {
        public TfsWorkDoingDoneSettingsViewModel(Application application, WorkDoingDoneColumn column, IWorkItemProviderFactory workItemProviderFactory, IWorkItemSizeProvider workItemSizeProvider, IColumnTypeProvider columnTypeProvider)
            : base(application, column, workItemProviderFactory, workItemSizeProvider, columnTypeProvider)
        {
        }

        public override string SettingsWindowName
        {
            get
            {
                return "Doing done column";
            }
        }

        protected override void DownloadDisplayFieldsOnlyHasChanged()
        {
            // The as-casts skip a query that is null or of another type instead of throwing. Each
            // of the two queries receives the same flag value on its own.
            var firstQuery = Column.FirstQuery as WorkItemQueryBase;
            var secondQuery = Column.SecondQuery as WorkItemQueryBase;

            if (firstQuery != null)
            {
                firstQuery.DownloadDisplayFieldsOnly = DownloadDisplayFieldsOnly;
            }

            if (secondQuery != null)
            {
                secondQuery.DownloadDisplayFieldsOnly = DownloadDisplayFieldsOnly;
            }
        }
    }
}
