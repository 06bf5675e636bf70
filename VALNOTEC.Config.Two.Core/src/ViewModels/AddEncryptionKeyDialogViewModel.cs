/*
 * Holds an encryption key typed into a dialog and exposes whether it passes
 * Functions.IsValidEncryptionKey, along with a length message. It closes with the key as typed.
 * The int parameter is ignored.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Utils;
using System;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddEncryptionKeyDialogViewModel : BaseDialogViewModel<int, string>
    {
        #region -----EncryptionKey-----
        string _encryptionKey;
        public string EncryptionKey
        {
            get
            {
                return _encryptionKey;
            }
            set
            {
                SetProperty(ref _encryptionKey, value);
                // ErrorMessage and IsValid are computed from the key with no backing field, so
                // they must be announced on every key change.
                RaisePropertyChanged(() => ErrorMessage);
                RaisePropertyChanged(() => IsValid);
            }
        }
        #endregion
        #region -----IsValid-----

        public bool IsValid
        {
            get
            {
                return Functions.IsValidEncryptionKey(_encryptionKey);
            }
        }
        #endregion
        #region -----ErrorMessage-----

        public string ErrorMessage
        {
            get
            {
                var message = string.Format(Application.Core.Resources.Resource.SerialNumberLengthTemplate, 63, "", _encryptionKey.Length);
                return message;
            }
        }
        #endregion

        public AddEncryptionKeyDialogViewModel() : base()
        {
            // Starting at empty instead of null lets ErrorMessage read Length before anything is
            // typed.
            EncryptionKey = string.Empty;
        }

        #region -----Lifecycle-----

        public override void Prepare(int parameter)
        {
            
        }
        #endregion

        public async void AddCommand()
        {
            // The key is returned whether or not IsValid holds.
            await CloseCommand(_encryptionKey);
        }
    }
}
