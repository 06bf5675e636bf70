/*
 * Shows an informational message whose flags mark it as an error, alert or success. It can offer a
 * button that swaps this dialog for the connection settings dialog. Closing goes through the base
 * dialog's CloseCommand.
 */
using Application.Core.MvvmApp.Messages;
using MvvmCross;
using MvvmCross.Navigation;
using System;

namespace Application.Core.MvvmApp.ViewModels
{
    public class InfoDialogViewModel : BaseDialogViewModel
    {
        #region Vars

        private string _infoMessage;
        private bool _isError;
        private bool _isAlert;
        private bool _isOk;
        private bool _displayConnectionButton;

        #endregion Vars

        #region Properties

        public string InfoMessage
        {
            get { return _infoMessage; }
            set { SetProperty(ref _infoMessage, value); }
        }

        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value); }
        }

        public bool IsAlert
        {
            get { return _isAlert; }
            set { SetProperty(ref _isAlert, value); }
        }

        public bool IsOk
        {
            get { return _isOk; }
            set { SetProperty(ref _isOk, value); }
        }

        public bool DisplayConnectionButton
        {
            get { return _displayConnectionButton; }
            set { SetProperty(ref _displayConnectionButton, value); }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Closes this dialog first, including cancelling its token and publishing the close
        /// message. It then publishes DoEventsMessage and only after that opens the settings
        /// dialog.
        /// </summary>
        public async void ShowConnectionSettingsCommand()
        {
            await base.CloseCommand();
            _messenger.Publish(new DoEventsMessage(this));

            // The registered IConnectionSettingsViewModel must be a BaseDialogViewModel, or this
            // cast throws InvalidCastException.
            var viewModel = (BaseDialogViewModel)Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
            await _navigationService.Navigate(viewModel);
        }

        #endregion Commands
    }
}
