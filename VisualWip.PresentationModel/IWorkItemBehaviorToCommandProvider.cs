/*
 * Maps a work item behavior to a command the view can bind.
 */
namespace VisualWip.PresentationModel
{
    using System.Windows.Input;
    using Core;

    public interface IWorkItemBehaviorToCommandProvider
    {
        ICommand GetCommand(IWorkItemBehavior workItemBehavior);
    }
}
