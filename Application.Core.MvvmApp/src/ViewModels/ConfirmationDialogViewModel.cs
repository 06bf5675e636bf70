/*
 * Drives a dialog with up to three buttons: two actions and a cancel. Each button maps to one slot
 * of a three-element DialogResult array. A slot holding DialogResult.None hides its button and
 * makes its command do nothing; any other value is returned as the dialog result when that button
 * closes the dialog. Labels, messages and the default button are set through properties before
 * display, since Prepare ignores its parameter.
 */
using Application.Core.MvvmApp.Utils;

using System;

namespace Application.Core.MvvmApp.ViewModels
{
    public class ConfirmationDialogViewModel : BaseDialogViewModel<object, DialogResult>
    {
        #region Vars

        /// <summary>
        /// Slot 0 is action 1, slot 1 is action 2 and slot 2 is cancel. By default, action 1
        /// returns Ok, action 2 is hidden and cancel returns Cancel.
        /// </summary>
        private DialogResult[] _actions = new DialogResult[] { DialogResult.Ok, DialogResult.None, DialogResult.Cancel };
        private string _confirmationMessage;
        private string _errorMessage;
        private string _labelAction1;
        private string _labelAction2;
        private string _labelCancel;
        /// <summary>
        /// A value of -1 means no button is the default; 0, 1 and 2 match the slots.
        /// </summary>
        private int _defaultButton = -1;

        #endregion Vars

        #region Properties

        /// <summary>
        /// Write-only. A null array or one not of length 3 is silently ignored, which keeps indexes
        /// 0 to 2 valid. For example, assigning a two-element array leaves the previous actions in
        /// place.
        /// </summary>
        public DialogResult[] Actions
        {
            set
            {
                if (value != null && value.Length == 3)
                {
                    SetProperty(ref _actions, value, nameof(Actions));
                }
            }
        }

        /// <summary>
        /// Assigning false is ignored. The default can only be moved by setting another Default
        /// property to true.
        /// </summary>
        public bool DefaultAction1
        {
            get { return (_defaultButton == 0); }
            set { if (value) { SetProperty(ref _defaultButton, 0, nameof(DefaultAction1)); } }
        }

        public bool DefaultAction2
        {
            get { return (_defaultButton == 1); }
            set { if (value) { SetProperty(ref _defaultButton, 1, nameof(DefaultAction2)); } }
        }

        public bool DefaultCancel
        {
            get { return (_defaultButton == 2); }
            set { if (value) { SetProperty(ref _defaultButton, 2, nameof(DefaultCancel)); } }
        }

        /// <summary>
        /// A button is shown exactly when its slot holds something other than None, matching the
        /// guard in its command.
        /// </summary>
        public bool VisibleAction1
        {
            get { return _actions[0] != DialogResult.None; }
        }

        public bool VisibleAction2
        {
            get { return _actions[1] != DialogResult.None; }
        }

        public bool VisibleCancel
        {
            get { return _actions[2] != DialogResult.None; }
        }

        public string ConfirmationMessage
        {
            get { return _confirmationMessage; }
            set { SetProperty(ref _confirmationMessage, value); }
        }

        /// <summary>
        /// Lets the view hide the message area when the text is null or empty.
        /// </summary>
        public bool ConfirmationMessageNotEmpty
        {
            get { return !string.IsNullOrEmpty(_confirmationMessage); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        public bool ErrorMessageNotEmpty
        {
            get { return !string.IsNullOrEmpty(_errorMessage); }
        }

        public string LabelAction1
        {
            get { return _labelAction1; }
            set { SetProperty(ref _labelAction1, value); }
        }

        public string LabelAction2
        {
            get { return _labelAction2; }
            set { SetProperty(ref _labelAction2, value); }
        }

        public string LabelCancel
        {
            get { return _labelCancel; }
            set { SetProperty(ref _labelCancel, value); }
        }

        #endregion Properties

        #region Override functions

        /// <summary>
        /// Intentionally empty: all configuration comes through the properties.
        /// </summary>
        public override void Prepare(object parameter)
        {
            
        }

        #endregion Override functions

        #region Commands

        /// <summary>
        /// Pressing a button whose slot is None does nothing. Otherwise the slot's value becomes
        /// the result handed back to the code that opened the dialog.
        /// </summary>
        public async void Action1Command()
        {
            if (_actions[0] != DialogResult.None)
            {
                await CloseCommand(_actions[0]);
            }
        }

        public async void Action2Command()
        {
            if (_actions[1] != DialogResult.None)
            {
                await CloseCommand(_actions[1]);
            }
        }

        public async void CancelCommand()
        {
            if (_actions[2] != DialogResult.None)
            {
                await CloseCommand(_actions[2]);
            }
        }

        #endregion Commands
    }
}
