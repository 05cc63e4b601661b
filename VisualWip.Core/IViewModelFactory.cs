/*
 * Pairs model types with view model types and builds view models for models.
 */
namespace VisualWip.Core
{
    public interface IViewModelFactory
    {
        void Register<TType, TViewModel>();

        object CreateViewModel(object model);

        TViewModel CreateViewModel<TViewModel>(object model) where TViewModel : class;
    }
}
