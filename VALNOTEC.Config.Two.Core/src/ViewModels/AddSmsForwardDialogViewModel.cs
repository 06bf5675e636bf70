/*
 * Edits a sender and recipient phone number pair in a dialog and closes with a new SmsForwardModel
 * built from the two rows. Initialize builds SmsForwardGroup from the two field rows and hooks a
 * recipient-change action that recomputes IsValid. Prepare copies the incoming values into those
 * same rows, so the shared row objects tie both steps together.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;
using System;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddSmsForwardDialogViewModel : BaseDialogViewModel<SmsForwardModel, SmsForwardModel>
    {
        #region -----SmsForwardGroup-----
        private IList<ListItemModel> _smsForwardGroup;
        public IList<ListItemModel> SmsForwardGroup
        {
            get
            {
                return _smsForwardGroup;
            }
            set
            {
                SetProperty(ref _smsForwardGroup, value);
            }
        }
        #endregion
        #region -----IsValid-----

        public bool _isValid;
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                SetProperty(ref _isValid, value);
            }
        }
        #endregion
        #region -----AddButtonText-----

        /// <summary>
        /// It raises no change notification, so a view sees only the value present when it reads
        /// it.
        /// </summary>
        public string AddButtonText { get; set; }
        #endregion

        /// <summary>
        /// Created at construction so Prepare can fill them whichever of Prepare and Initialize
        /// runs first.
        /// </summary>
        readonly PhoneNumberListItemModel _sender = new PhoneNumberListItemModel(15);
        readonly PhoneNumberListItemModel _recipient = new PhoneNumberListItemModel(15);

        private void InitializeGroups()
        {
            SmsForwardGroup = new List<ListItemModel> { _sender, _recipient };
        }

        private void AddActions()
        {
            _recipient.ChangeStateAction = () =>
            {
                // Only the recipient is validated; the sender may be any text, including empty.
                IsValid = Functions.IsPhoneNumber(_recipient.Value);
            };
        }

        #region -----Lifecycle-----
        public override System.Threading.Tasks.Task Initialize()
        {
            InitializeGroups();
            AddActions();
            return base.Initialize();
        }

        public override void Prepare(SmsForwardModel parameter)
        {
            _sender.Value = parameter.Sender;
            _recipient.Value = parameter.Recipient;

            // Computed here too so the Add state matches the given recipient before any edit.
            IsValid = Functions.IsPhoneNumber(_recipient.Value);

            AddButtonText = Application.Core.Resources.Resource.Save;
        }
        #endregion


        #region -----Commands-----

        public async void AddCommand()
        {
            await CloseCommand(new SmsForwardModel
            {
                Recipient = _recipient.Value,
                Sender = _sender.Value
            });
        }
        #endregion
    }
}
