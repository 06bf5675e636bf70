/*
 * A checkable list row type that adds nothing to CheckableListItemModel.
 */
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class MovableCheckableListItemModel : CheckableListItemModel
    {
    }
    
}
