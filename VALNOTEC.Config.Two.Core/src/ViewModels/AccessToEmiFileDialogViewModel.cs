/*
 * Gates access to an EMI configuration behind a service or installer code. Prepare stores the
 * configuration, and the single password field in PasswordGroup collects the code. OpenCommand
 * passes both to the configuration service. The dialog closes with the service's result only when
 * the code is accepted; otherwise it stays open with the error shown.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Emi;
using Application.Core.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AccessToEmiFileDialogViewModel : BaseDialogViewModel<EmiConfig, AccessToEmiFileResult>
    {
        //Props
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

        //Fields
        private readonly PasswordTextListItemModel _serviceOrInstallerCode = new PasswordTextListItemModel(7)
        {
            Text = Resource.ServiceOrInstallerCode,
            IsVisible = true,
            Hint = Resource.EnterCode,
            CanPeek = true,
            ValueRegexAction = Functions.IsCodeText
        };

        //Dependencies
        private readonly IMemoryMapService _memoryMapService;
        private readonly IConfigurationService _configurationService;

        /// <summary>
        /// Set by Prepare and passed on as is by OpenCommand, so Prepare must run first or the
        /// service receives null.
        /// </summary>
        private EmiConfig _emiConfig;

        public AccessToEmiFileDialogViewModel(IMemoryMapService memoryMapService,
            IConfigurationService configurationService)
        {
            _memoryMapService = memoryMapService;
            _configurationService = configurationService;
            // The list holds only the code field, so it is the one input the dialog offers.
            PasswordGroup = new List<ListItemModel> {_serviceOrInstallerCode};
        }

        public override void Prepare(EmiConfig parameter)
        {
            _emiConfig = parameter;
        }

        //Commands
        public async void OpenCommand()
        {
            // Value is whatever was typed into the code field; the service decides whether it
            // matches.
            AccessToEmiFileResult result = _configurationService.AccessToEmiFromCode(_serviceOrInstallerCode.Value, _emiConfig);
            if (result.IsCorrectCode)
            {
                await CloseCommand(result);
            }
            else
            {
                // A wrong code leaves the dialog open so the user can try again.
                ErrorVisible = true;
            }
        }
    }
}
