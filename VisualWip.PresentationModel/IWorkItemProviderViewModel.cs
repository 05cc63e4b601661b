/*
 * Exposes a header name, an initialization call, and a collection of interaction items.
 */
namespace VisualWip.PresentationModel
{
    using System.Collections.ObjectModel;

    public interface IWorkItemProviderViewModel
    {
        string HeaderName { get; }

        void Init();

        ObservableCollection<object> InteractionItems { get; }
    }
}
