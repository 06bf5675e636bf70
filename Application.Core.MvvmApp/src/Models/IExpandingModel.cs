/*
 * Contract for models exposing an expanded flag and an expand command.
 */
using System.Windows.Input;

namespace Application.Core.MvvmApp.Models
{
    public interface IExpandingModel
    {
        bool IsExpanded { get; set; }

        ICommand ExpandCommand { get; }
    }
}
