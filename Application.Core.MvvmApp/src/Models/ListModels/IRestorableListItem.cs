/*
 * Contract for list items holding a settable callback that takes a bool.
 */
using System;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public interface IRestorableListItem
    {
        Action<bool> ValueRestored { get; set; }
    }
}
