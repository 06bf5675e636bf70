/*
 * Confirmation dialog that shows a message and closes with the result true when the user confirms.
 */
using System;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Resource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class RestoreDefaultsDialogViewModel : BaseDialogViewModel<bool, bool>
    {
        private string _confirmationMessage;
        public string ConfirmationMessage
        {
            get => _confirmationMessage;
            set => SetProperty(ref _confirmationMessage, value);
        }

        /// <summary>
        /// Takes no input; the message is set through ConfirmationMessage.
        /// </summary>
        public override void Prepare(bool param = default)
        {
        }

        /// <summary>
        /// Closes the dialog and returns true to the caller that opened it.
        /// </summary>
        public async void RestoreCommand()
        {
            await CloseCommand(true);
        }
    }
}
