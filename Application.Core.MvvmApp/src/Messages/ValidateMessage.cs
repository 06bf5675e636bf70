/*
 * Messenger message for validation results: a collection of error texts and a map from each list
 * item to a BaseViewModel. Both references are stored as given in get-only properties and are not
 * copied.
 */
using System.Collections.Generic;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Messages
{
    public class ValidateMessage : MvxMessage
    {
        #region Properties
        public ICollection<string> ErrorMessages { get; }
        public IDictionary<ListItemModel, BaseViewModel> ErrorFields { get; }
        #endregion
        #region Ctor
        public ValidateMessage(object sender, ICollection<string> errorMessages, IDictionary<ListItemModel, BaseViewModel> errorFields) : base(sender)
        {
            ErrorMessages = errorMessages;
            ErrorFields = errorFields;
        }
        #endregion
    }
}
