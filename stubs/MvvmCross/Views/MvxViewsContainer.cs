// Stand-in for MvvmCross: the view model -> view type lookup (MvvmCross.Views).
using System;
using System.Collections.Generic;

namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);
        void AddAll(IDictionary<Type, Type> viewModelViewLookup);
        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _lookup = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (_lookup)
            {
                _lookup[viewModelType] = viewType;
            }
        }

        public void AddAll(IDictionary<Type, Type> viewModelViewLookup)
        {
            foreach (var pair in viewModelViewLookup)
            {
                Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Returns null when no view is known for the view model type.
        /// </summary>
        public Type GetViewType(Type viewModelType)
        {
            lock (_lookup)
            {
                return _lookup.TryGetValue(viewModelType, out var viewType) ? viewType : null;
            }
        }
    }
}
