/*
 * Maps model objects to view models through an ordered list of handlers, each pairing a match test
 * with a model type and a view-model type. CreateViewModel takes the first handler whose test
 * accepts the model and has the Unity container build that view-model type. Registration order
 * therefore decides which handler wins when several match.
 */
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using VisualWip.Core;

namespace VisualWip.Util
{
    public class ViewModelFactory : IViewModelFactory
    {
        private IUnityContainer _container;
        private List<ViewModelFactoryHandler> _handlers;

        public ViewModelFactory(IUnityContainer container)
        {
            _container = container;
            _handlers = new List<ViewModelFactoryHandler>();
        }

        public void Register<TType, TViewModel>()
        {
            _handlers.Add(ViewModelFactoryHandler.Create<TType, TViewModel>());
        }

        /// <summary>
        /// Returns null when the resolved object is not a TViewModel, but still throws when no
        /// handler matches.
        /// </summary>
        public TViewModel CreateViewModel<TViewModel>(object model) where TViewModel : class
        {
            return CreateViewModel(model) as TViewModel;
        }

        public object CreateViewModel(object model)
        {
            foreach (var handler in _handlers)
            {
                if (handler.Match(model))
                {
                    // The override hands this exact model instance to any dependency of the
                    // handler's model type instead of letting the container create one.
                    return _container.Resolve(handler.ViewModel, new DependencyOverride(handler.Model, model));
                }
            }

            throw new InvalidOperationException();
        }
    }

    public class ViewModelFactoryHandler
    {
        public ViewModelFactoryHandler(Func<object, bool> match, Type model, Type viewModel)
        {
            Match = match;
            Model = model;
            ViewModel = viewModel;
        }

        public Func<object, bool> Match { get; private set; }

        public Type Model { get; private set; }

        public Type ViewModel { get; private set; }

        public static ViewModelFactoryHandler Create<TModel, TViewModel>()
        {
            // The default test accepts instances of TModel or of any derived type, and a null
            // model never matches.
            return Create<TModel, TViewModel>(param => param is TModel);
        }

        public static ViewModelFactoryHandler Create<TModel, TViewModel>(Func<object, bool> match)
        {
            return new ViewModelFactoryHandler(match, typeof(TModel), typeof(TViewModel));
        }
    }
}
