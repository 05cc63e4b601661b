/*
 * Wraps a work item for display, exposing its fields and building a tree of child view models. The
 * top item takes its size from the setting. Each level below takes the size that the setting's
 * size strategy gives for its parent's size, and every descendant shares the same setting. The
 * open command comes from an OpenWorkItemBehavior whose provider can turn behaviors into commands;
 * with none, OpenCommand is null.
 */
namespace VisualWip.PresentationModel.WorkItem
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Input;
    using Core;

    public class WorkItemViewModel
    {
        private readonly WorkItemQuerySettingBase _setting;
        private readonly WorkItemSize _size;
        private readonly WorkItem _workItem;
        private ReadOnlyCollection<WorkItemViewModel> _children;
        private ICommand _openCommand;

        public WorkItemViewModel(WorkItem workItem, WorkItemQuerySettingBase setting) : this(workItem, setting, setting.WorkItemSize)
        {
        }

        private WorkItemViewModel(WorkItem workItem, WorkItemQuerySettingBase setting, WorkItemSize size)
        {
            _workItem = workItem;
            _size = size;
            _setting = setting;
            // Children are built recursively here, so the whole subtree exists once construction
            // ends. Sizes run WorkItemSize, then NextSize of it, then NextSize of that, one step
            // per level.
            Attach(workItem.Children, setting.SizeStratergy.NextSize(size));
            SetupWorkItemBehaviors(workItem);
        }

        private void SetupWorkItemBehaviors(WorkItem workItem)
        {
            foreach (var workItemBehavior in workItem.Behaviors)
            {
                // Behaviors whose provider is not a command provider are skipped. If several open
                // behaviors qualify, the last one's command is kept.
                var behaviorToCommandProvider = workItemBehavior.Provider as IWorkItemBehaviorToCommandProvider;
                if (behaviorToCommandProvider != null)
                {
                    if (workItemBehavior is OpenWorkItemBehavior)
                        _openCommand = behaviorToCommandProvider.GetCommand(workItemBehavior);
                }
            }
        }

        public ReadOnlyCollection<WorkItemViewModel> Children
        {
            get { return _children; }
        }

        public string TypeName
        {
            get { return _workItem.TypeName; }
        }
        
        public string Id
        {
            get { return _workItem.Id; }
        }

        public virtual string Title
        {
            get { return _workItem.Title; }
        }

        public virtual string Heading
        {
            get
            {
                // Joins id and title with a hyphen, so id 42 and title Login page give "42-Login
                // page". The heading is blank only when both are blank, so a title with a blank id
                // gives "-Login page".
                if (!IsIdAndTitleEmpty())
                    return string.Format(CultureInfo.CurrentCulture, "{0}-{1}", _workItem.Id, _workItem.Title);

                return string.Empty;
            }
        }
        
        public virtual string Description
        {
            get { return _workItem.Description; }
        }

        public virtual string State
        {
            get { return _workItem.State; }
        }

        public virtual Dictionary<string, object> Fields
        {
            get { return _workItem.Fields; }
        }

        public string Size
        {
            get { return _size.Name; }
        }

        private void Attach(IEnumerable<WorkItem> children, WorkItemSize size)
        {
            // Each child gets the same next size, so siblings always share one size.
            var viewModelChildren = new List<WorkItemViewModel>();

            foreach (var child in children)
            {
                viewModelChildren.Add(new WorkItemViewModel(child, _setting, size));
            }

            _children = new ReadOnlyCollection<WorkItemViewModel>(viewModelChildren);
        }

        private bool IsIdAndTitleEmpty()
        {
            return string.IsNullOrWhiteSpace(_workItem.Id) && string.IsNullOrWhiteSpace(_workItem.Title);
        }

        public ICommand OpenCommand
        {
            get { return _openCommand; }
        }
    }
}
