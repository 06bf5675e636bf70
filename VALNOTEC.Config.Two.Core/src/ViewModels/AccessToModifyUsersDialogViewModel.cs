/*
 * Shows a dialog that asks for an admin access code, compares it with the code of the user passed
 * to Prepare, and closes with true only when the two match. Prepare has to run before OpenCommand,
 * because the comparison reads the stored user. On a match, the entered code is handed to the
 * configuration service before the dialog closes. On a mismatch, an error flag is raised, and the
 * code field clears it again as soon as its state changes.
 */
using System.Collections.Generic;
using Application.Core.Domain.Users;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AccessToModifyUsersDialogViewModel : BaseDialogViewModel<IUser, bool>
    {
        private bool _errorVisible;
        public bool ErrorVisible
        {
            get => _errorVisible;
            set => SetProperty(ref _errorVisible, value);
        }

        private ICollection<ListItemModel> _passwordGroup;
        public ICollection<ListItemModel> PasswordGroup
        {
            get => _passwordGroup;
            set => SetProperty(ref _passwordGroup, value);
        }

        private readonly PasswordTextListItemModel _adminCode = new PasswordTextListItemModel(7)
        {
            Text = Resource.AccessCodeAdmin,
            IsVisible = true,
            CanPeek = true,
            Hint = Resource.EnterCode,
            ValueRegexAction = Functions.IsCodeText
        };

        public string Value
        {
            get => _adminCode.Value;
            set => _adminCode.Value = value;
        }

        private readonly IAppConfigurationService _appConfigurationService;
        private IUser _adminUser;

        public AccessToModifyUsersDialogViewModel(IAppConfigurationService appConfigurationService)
        {
            // Any state change of the code field hides the error, so the message from a failed
            // attempt lasts only until the next edit.
            _adminCode.ChangeStateAction = () =>
            {
                ErrorVisible = false;
            };

            PasswordGroup = new List<ListItemModel>
            {
                _adminCode,
            };

            _appConfigurationService = appConfigurationService;
        }



        public override void Prepare(IUser adminUser)
        {
            _adminUser = adminUser;
        }

        public async void OpenCommand()
        {
            if (IsCorrectCode())
            {
                // Only a code that matched is stored; a wrong code never reaches the configuration
                // service.
                _appConfigurationService.SetAdminCode(_adminCode.Value);
                await CloseCommand(true);
            }
            else
            {
                ErrorVisible = true;
            }
        }

        private bool IsCorrectCode()
        {
            // Plain string equality, so case and whitespace must match exactly; if Prepare stored
            // no user, this dereference throws.
            return _adminUser.Code == _adminCode.Value;
        }
    }
}
