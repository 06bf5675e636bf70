/*
 * Contracts for view models that raise a Reorder event, with a generic variant exposing a typed
 * order key.
 */
using System;

namespace Application.Core.MvvmApp.ViewModels
{
    public interface IOrderedViewModel
    {
        //=============================== events ===========================
        event Action Reorder;
    }

    public interface IOrderedViewModel<T> : IOrderedViewModel
    {
        T OrderKey { get; }
    }
}
