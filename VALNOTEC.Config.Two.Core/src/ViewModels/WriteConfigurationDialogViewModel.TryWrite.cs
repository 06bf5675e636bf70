/*
 * Runs one write to the device and turns its failures into either a retry or an error message in
 * the progress dialog. The constructor stores the injected services and builds the dialog's list
 * items and a progress dialog from the container before InitializeGroups and AddActions run.
 * TryWriteCommand picks the smart device write or the configuration write from the task type and
 * answers true once that call returns without throwing. A rejected code or a blocked device sets
 * the shared _codeError flag (and _deviceTemporarilyBlocked) before it calls itself again, so the
 * state of the repeated write can differ from the first. Cancellation is rethrown to the caller
 * rather than reported as false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Exceptions;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public partial class WriteConfigurationDialogViewModel
    {
        /// <summary>
        /// Builds the code box and the "what to write" check boxes once; ViewAppearing fills them
        /// from the current context each time the dialog opens.
        /// </summary>
        public WriteConfigurationDialogViewModel(
            IDataContext context,
            IAppConfigurationService appConfigurationService,
            IConfigurationService configurationService,
            ISerialPortChecker serialPortChecker,
            IDeviceService deviceService,
            IFirmwareService firmwareService,
            ISnapService snapService)
        {
            _context = context;
            _appConfigurationService = appConfigurationService;
            // The same service instance is kept in both fields.
            _appConfiguration = appConfigurationService;
            _configurationService = configurationService;
            _serialPortChecker = serialPortChecker;
            _deviceService = deviceService;
            _firmwareService = firmwareService;
            _snapService = snapService;
            _warrnings = new List<string>();

            _serviceOrInstallerCode = new PasswordTextListItemModel(7)
            {
                Text = Resource.ServiceOrInstallerCode,
                IsVisible = true,
                Hint = Resource.EnterCode,
                CanPeek = true,
                ValueRegexAction = Functions.IsCodeText
            };
            _writeSettingsGroup = new HeaderListItemModel { Text = Resource.Write };
            _isUsersWritten = new CheckableListItemModel { Text = Resource.Users };
            _isDevicesWritten = new CheckableListItemModel { Text = Resource.DevicesWithZones };
            _isConfigWritten = new CheckableListItemModel { Text = Resource.SettingsConfig };
            _isSmartHomeWritten = new CheckableListItemModel { Text = Resource.SmartHomeConfiguration };
            _isTimeWritten = new CheckableListItemModel { Text = Resource.Time };

            // Built through the MvvmCross container, so its own dependencies are resolved there
            // rather than passed in.
            _progressDialog = Mvx.IoCProvider.IoCConstruct<ProgressDialogViewModel>();
            _progressDialog.Title = Resource.WriteConfiguration;
            _progressDialog.CancelText = Resource.Cancel1;

            // Runs last, once every item model above and the progress dialog exist.
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// Runs one write of the given kind (the configuration, or the smart device sections) and
        /// returns true when it completes. A rejected code, a blocked device, a wrong relay
        /// password or the OSM data the relay asks for (first try) starts the write again,
        /// so the next prompt shows its error state; other
        /// failures are shown in the progress dialog and return false.
        /// </summary>
        private async Task<bool> TryWriteCommand(ProgressDialogViewModel viewModel, ConnectionTaskType taskType)
        {
            // Read before the try so each catch can still check for cancellation with the dialog's
            // own token.
            var token = viewModel.TokenSource.Token;
            try
            {
                // The write kind only picks which call runs; all the failure handling below is
                // shared by both.
                if (taskType == ConnectionTaskType.WriteSingleSmart)
                {
                    WriteSmartDevice(viewModel, viewModel.TokenSource);
                }
                else
                {
                    WriteConfiguration(viewModel, viewModel.TokenSource);
                }
                // Reached only when the chosen write returned without throwing.
                return true;
            }
            catch (OperationCanceledException)
            {
                // Rethrown so the caller sees a cancel, not a false result.
                throw;
            }
            catch (WrongCodeException e)
            {
                _logger.Error($"Wrong code {e}");
                _codeError = true;
                // The retry's result becomes this call's result. For example, a first call that
                // throws WrongCodeException sets _codeError, and if the second call writes, both
                // calls return true.
                return await TryWriteCommand(viewModel, taskType);
            }
            catch (DeviceTemporarilyBlockedException e)
            {
                _logger.Error($"Device temporarily blocked {e}");
                // A blocked device is flagged as a code error too, so both flags are set for the
                // retry.
                _codeError = true;
                _deviceTemporarilyBlocked = true;
                return await TryWriteCommand(viewModel, taskType);
            }
            catch (WrongOsmPaswordException e)
            {
                _logger.Error($"Wrong relay server password {e}");
                // Unlike the two code cases above, no flag is set before this retry.
                return await TryWriteCommand(viewModel, taskType);
            }
            catch (OsmConnectionDataException e)
            {
                // After a cancel, this failure gives false and no retry.
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Wrong OSM data {e}");
                return await TryWriteCommand(viewModel, taskType);
            }
            catch (WrongDeviceTypeException e)
            {
                // After a cancel, this and the blocks below return false without showing a
                // message.
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Wrong device type [{e.CorrectType} - {e.WrongType}] {e}");
                DisplayErrorMessage(Resource.WrongDeviceType);
            }
            catch (SerialPortException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Cannot start connection on selected port {e}");
                DisplayErrorMessage(Resource.PortConnectionFailed);
            }
            catch (ConnectionException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Connection failed {e}");
                DisplayErrorMessage(Resource.ConnectionFailed);
            }
            catch (Exception e)
            {
                // The catches are tried in order, so this one takes only what none of the blocks
                // above matched.
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Problem with writing configuration {e}");
                DisplayErrorMessage(Resource.ProblemWithWritingConfiguration);
            }

            // Reached only after one of the message-showing blocks.
            return false;
        }
    }
}
