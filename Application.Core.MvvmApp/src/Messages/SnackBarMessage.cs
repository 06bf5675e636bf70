/*
 * Messenger message that carries a SnackBarMessageModel from its sender to subscribers. The model
 * is set once in the constructor and exposed read-only.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.Models;

namespace Application.Core.MvvmApp.Messages
{
    public class SnackBarMessage : MvxMessage
    {
        #region Properties
        public SnackBarMessageModel SnackBarMessageModel { get; }
        #endregion

        #region Ctor
        public SnackBarMessage(object sender, SnackBarMessageModel snackBarMessageModel) : base(sender)
        {
            SnackBarMessageModel = snackBarMessageModel;
        }
        #endregion
    }
}
