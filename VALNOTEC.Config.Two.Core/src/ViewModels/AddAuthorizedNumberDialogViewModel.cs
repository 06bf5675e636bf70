/*
 * Edits one authorized phone number. Prepare loads the number from the passed model and computes
 * its initial validity. Initialize builds the single-item list and hooks validation to field
 * changes. AddCommand closes the dialog and returns a new model that carries only the phone
 * number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Core.ViewModels
{

    public class AddAuthorizedNumberDialogViewModel : BaseDialogViewModel<AuthorizedPhoneNumberModel, AuthorizedPhoneNumberModel>
    {
        /// <summary>
        /// Plain auto-property with no change notification; Prepare sets it to the Save text.
        /// </summary>
        public string AddButtonText { get; set; }

        private IList<ListItemModel> _phoneNumberGroup;
        public IList<ListItemModel> PhoneNumberGroup
        {
            get => _phoneNumberGroup;
            set => SetProperty(ref _phoneNumberGroup, value);
        }

        private bool _isValid;
        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        private readonly PhoneNumberListItemModel _phoneNumber = new PhoneNumberListItemModel(15)
        {
            Hint = Resource.EnterPhoneNumber,
        };



        public override Task Initialize()
        {
            InitializeGroups();

            AddActions();

            return base.Initialize();
        }


        private void InitializeGroups()
        {
            PhoneNumberGroup = new List<ListItemModel>
            {
                _phoneNumber
            };
        }

        private void AddActions()
        {
            // Revalidates on every field change, so IsValid follows the current text rather than
            // the text at load time.
            _phoneNumber.ChangeStateAction = () =>
            {
                IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);
            };
        }

        public override void Prepare(AuthorizedPhoneNumberModel parameter)
        {
            // A null parameter throws here, since its PhoneNumber is read directly.
            _phoneNumber.Value = parameter.PhoneNumber;
            // Computed here as well, so a preloaded number starts with the right IsValid before
            // any edit.
            IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);
            AddButtonText = Resource.Save;
        }

        public async void AddCommand()
        {
            // A fresh model is returned with only PhoneNumber set; no other property of the model
            // given to Prepare is copied over.
            await CloseCommand(new AuthorizedPhoneNumberModel
            {
                PhoneNumber = _phoneNumber.Value
            });
        }
    }
}
