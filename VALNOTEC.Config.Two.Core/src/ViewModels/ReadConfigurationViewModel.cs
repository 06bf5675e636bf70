/*
 * Runs a device configuration read, or a single smart-device read, behind a shared progress
 * dialog, and prompts the user for access codes or OSM server data when the connection service
 * asks. StartReadConfigurationCommand and StartReadSmartDevice reset the per-attempt flags, open
 * the dialog and run TryReadConfiguration on a worker thread. The continuation either closes the
 * dialog or marks the current step failed and offers retry. GetBasicConnectionFeedbackModel
 * supplies the callbacks that ReadConfiguration and ReadSmartDevice pass to the connection
 * service. A successful full read replaces the data context, and a failed one restores a backup of
 * DeviceContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using MvvmCross;
using Resources = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public partial class ReadConfigurationViewModel : BaseViewModel, IContextChecker
    {
        private readonly IDataContext _context;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IEventMonitoringService _eventService;
        private readonly ISerialPortChecker _serialPortChecker;
        private readonly IConnectionService _connectionService;
        private readonly IDeviceService _deviceService;
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Created once in the constructor and reused by every read; its Title, Steps and
        /// TokenSource are replaced at the start of each attempt.
        /// </summary>
        private ProgressDialogViewModel _progressDialog;
        private ICollection<SectionValue> _smartDeviceReadData;
        /// <summary>
        /// The id and advanced ids of the last smart-device request are kept so that
        /// ReadSmartCommand can repeat the same read from the retry button.
        /// </summary>
        private uint _smartDeviceReadId;
        private ICollection<int> _smartDeviceAdvancedIds;
        /// <summary>
        /// Both flags are read by GetSnapCode to decide whether to skip the stored code and which
        /// dialog to show, and both are cleared after every code request.
        /// </summary>
        private bool _codeError;
        private bool _deviceTemporarilyBlocked;
        private bool _caughtCancellation;
        /// <summary>
        /// True until the first password or OSM dialog of an attempt has been shown, so later
        /// prompts in the same attempt are flagged as repeats.
        /// </summary>
        private bool _isFirstTry;
        /// <summary>
        /// Filled by ReadConfiguration with the modules the read configuration needs, then compared
        /// with the context modules after a successful read.
        /// </summary>
        private DeviceModules _readDeviceRequiredModules;
        public override string Title => Resources.ReadConfiguration;


        /*This flag is needed when osm entered correct connection data but incorrect password.
        //In this case, next time data entering dialog should be shown with error (first try == false)*/
        private bool _isFirstTryOsmPassword = true;

        public ReadConfigurationViewModel(
            IAppConfigurationService appConfigurationService,
            IDataContext context,
            IMemoryMapService memoryMapService,
            IEventMonitoringService eventService,
            ISerialPortChecker serialPortChecker,
            IConnectionService connectionService,
            IDeviceService deviceService,
            IConfigurationService configurationService)
        {
            _serialPortChecker = serialPortChecker;
            _connectionService = connectionService;
            _appConfigurationService = appConfigurationService;
            _context = context;
            _memoryMapService = memoryMapService;
            _configurationService = configurationService;
            _eventService = eventService;
            _connectionService = connectionService;
            _deviceService = deviceService;
            // The progress dialog starts with the full-configuration steps and the first step is
            // marked current, so the dialog has a current step before any read starts.
            _progressDialog = Mvx.IoCProvider.IoCConstruct<ProgressDialogViewModel>();
            _progressDialog.Title = Resources.ReadConfiguration;
            _progressDialog.CancelText = Resources.Cancel1;
            _progressDialog.Steps = _connectionService.GetConnectionSteps(ConnectionTaskType.ReadConfig).ToProgressSteps();
            _progressDialog.Steps.First().IsCurrent = true;
        }
        /// <summary>
        /// Retry entry point for a full read; it is async void, so the retry button does not wait
        /// for the read to finish.
        /// </summary>
        public async void ReadCommand()
        {
            await StartReadConfigurationCommand();
        }

        /// <summary>
        /// Retry entry point for a smart-device read, repeating the request with the id and
        /// advanced ids stored by the last StartReadSmartDevice call.
        /// </summary>
        public async void ReadSmartCommand()
        {
            await StartReadSmartDevice(_smartDeviceReadId, _smartDeviceAdvancedIds);
        }

        /// <summary>
        /// Returns what _smartDeviceReadData holds after the attempt; it is reset to an empty list
        /// on each call, so a failed or cancelled read gives an empty collection.
        /// </summary>
        public async Task<ICollection<SectionValue>> StartReadSmartDevice(uint id, ICollection<int> smartDeviceAdvancedIds, int? mode = null)
        {
            _isFirstTryOsmPassword = true;
            _caughtCancellation = false;
            _isFirstTry = true;
            // When the configuration port is busy, an error dialog without a connection button is
            // shown and no progress dialog is opened.
            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resources.DeviceIsOccupied, false, false);
                return new List<SectionValue>();
            }
            // Switches the shared dialog to the single smart-device steps; mode is passed on to
            // the connection service through the input model.
            _progressDialog.Title = Resources.ReadDevice;
            _progressDialog.Steps = _connectionService.GetConnectionSteps(ConnectionTaskType.ReadSingleSmart).ToProgressSteps();
            _progressDialog.Steps.First().IsCurrent = true;
            _progressDialog.Mode = mode;
            _smartDeviceReadId = id;
            _smartDeviceAdvancedIds = smartDeviceAdvancedIds;
            _smartDeviceReadData = new List<SectionValue>();

            // On a retry the progress dialog is still open, so navigating to it again is skipped.
            if (!_progressDialog.ShowRetry)
            {
                await _navigationService.Navigate(_progressDialog);
            }

            _progressDialog.ShowRetry = false;

            // A new token source is made for each attempt, because a source cancelled by an
            // earlier attempt cannot be reused.
            _progressDialog.TokenSource = new CancellationTokenSource();
            var token = _progressDialog.TokenSource.Token;
            _progressDialog.Reset();
            var result = false;
            try
            {
                await Task.Run(async () =>
                {
                    result = await TryReadConfiguration(_progressDialog, true);
                }, token).ContinueWith(async t =>
                {
                    // Cancellation and success both close the dialog, while a plain failure marks
                    // the step that was current as failed and turns on retry.
                    if (token.IsCancellationRequested || result)
                    {
                        _progressDialog.ShowRetry = false;
                        await _progressDialog.CloseCommand();
                    }
                    else
                    {
                        _progressDialog.Steps.First(s => s.IsCurrent).IsFailed = true;
                        _progressDialog.ShowRetry = true;
                        _progressDialog.RetryAction = ReadSmartCommand;
                    }
                }, token);
            }
            catch (TaskCanceledException)
            {
                _caughtCancellation = true;
                _progressDialog.ShowRetry = false;
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resources.OperationWasCancelled)));

                await _progressDialog.CloseCommand();
            }
            finally
            {
                // The connection is closed on every outcome; CloseConnection only acts for OSM
                // server connections.
                CloseConnection();
            }
            return _smartDeviceReadData;
        }

        /// <summary>
        /// Returns true only when TryReadConfiguration succeeded. Required modules are reset first
        /// so the module check never uses values from an earlier read.
        /// </summary>
        public async Task<bool> StartReadConfigurationCommand()
        {
            _isFirstTryOsmPassword = true;
            _caughtCancellation = false;
            _isFirstTry = true;
            _readDeviceRequiredModules = new DeviceModules();
            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resources.DeviceIsOccupied, false, false);
                return false;
            }
            if (!_progressDialog.ShowRetry)
            {
                await _navigationService.Navigate(_progressDialog);
            }
            _progressDialog.ShowRetry = false;

            _progressDialog.TokenSource = new CancellationTokenSource();
            var token = _progressDialog.TokenSource.Token;
            _progressDialog.Reset();
            // A clone of the current device context is taken before reading so that it can be put
            // back if the read fails or is cancelled.
            var backupDeviceContext = _deviceService.GetDeviceClone(_context.DeviceContext);
            var result = false;
            try
            {
                await Task.Run(async () =>
                {
                    result = await TryReadConfiguration(_progressDialog);
                }, token).ContinueWith(async t =>
                {
                    if (token.IsCancellationRequested || result)
                    {
                        _progressDialog.ShowRetry = false;
                        await _progressDialog.CloseCommand();
                    }
                    else
                    {
                        _progressDialog.Steps.First(s => s.IsCurrent).IsFailed = true;
                        _progressDialog.ShowRetry = true;
                        _progressDialog.RetryAction = ReadCommand;
                    }

                    // After a successful read on a device that supports extension modules, a
                    // warning is shown instead of the success message when the context modules do
                    // not contain every module the configuration requires.
                    if (result && _context.CurrentContext.Properties.Support.ExtensionModules)
                    {
                        var modulesStored = Functions.ContainsAll(_context.CurrentContext.Modules, _readDeviceRequiredModules);
                        var messageToShow = modulesStored
                            ? SnackBarMessageFactory.CorrectMessage(Resources
                                .ConfigurationWasReadSuccessfully)
                            : SnackBarMessageFactory.WarringMessage(Resources
                                .ConfigurationUsesExtensionModulesNotPresent);
                        _messenger.Publish(new SnackBarMessage(this, messageToShow));
                    }
                }, token);
            }
            catch (TaskCanceledException)
            {
                _caughtCancellation = true;
                _progressDialog.ShowRetry = false;
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resources.OperationWasCancelled)));

                await _progressDialog.CloseCommand();
            }
            finally
            {
                CloseConnection();
            }

            // A false result covers both failure and cancellation, and in each case the backup
            // clone replaces whatever the read left in DeviceContext.
            if (!result)
            {
                _context.DeviceContext = backupDeviceContext;
            }

            return result;
        }

        /// <summary>
        /// state selects the dialog style: false (the default) gives an error, null an alert and
        /// true an OK dialog, so exactly one of the three flags is set.
        /// </summary>
        private async Task ShowInfoDialog(string message, bool? state = false, bool displayConnection = true)
        {
            var dialog = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            dialog.Title = Resources.ReadConfiguration;
            dialog.InfoMessage = message;
            dialog.IsError = state != null && state == false;
            dialog.IsAlert = state == null;
            dialog.IsOk = state != null && state == true;
            dialog.DisplayConnectionButton = displayConnection;
            await _navigationService.Navigate(dialog);
        }

        /// <summary>
        /// Builds the input model whose callbacks let the connection service update the progress
        /// dialog and ask the user for codes. The model's Token comes from the dialog's token
        /// source, while the token parameter only cancels the password dialogs.
        /// IsFirstTryConnection takes the value of _isFirstTry at the moment the model is built.
        /// </summary>
        private ReadMemoryInputModel GetBasicConnectionFeedbackModel(ProgressDialogViewModel viewModel,
            CancellationToken token)
        {
            return new ReadMemoryInputModel
            {
                Mode = viewModel.Mode,
                Token = viewModel.TokenSource.Token,
                IsFirstTryConnection = _isFirstTry,
                ConnectionFeedback = new ConnectionFeedbackModel
                {
                    UpdateDeviceSteps = (e) => { viewModel.SetVisibilityForDevice(e); },
                    UpdateStepNumber = e => { viewModel.CurrentStep = e; },
                    ChangeProgressValue = (e => { viewModel.Progress = e; }),
                    ReceivedMessageFromDevice = () =>
                    {
                    },
                    GetSnapCode = async serialNumber =>
                    {
                        // While _codeError is set the stored service or installer code is not
                        // looked up, so the user is asked for the code instead of the same code
                        // being sent again.
                        var code = _codeError ? null : _appConfigurationService.GetServiceOrInstallerCode(serialNumber);

                        if (code == null)
                        {
                            // The password dialog must run on the main thread, and the callback
                            // waits for it before returning a code.
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                            {
                                var passwordModel = new PasswordDialogParams
                                {
                                    SerialNumber = serialNumber.ToString(),
                                    IsFirstTry = _isFirstTry,
                                    DialogType = _deviceTemporarilyBlocked
                                        ? PasswordDialogType.DeviceTemporarilyBlocked
                                        : PasswordDialogType.ServiceCode
                                };
                                var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();

                                var outParam = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, passwordModel, cancellationToken: token);
                                // Dismissing the dialog cancels the whole read and closes the
                                // progress dialog; code stays null and null is returned to the
                                // connection service.
                                if (outParam == null)
                                {
                                    viewModel.TokenSource.Cancel();
                                    await viewModel.CloseCommand();
                                }
                                else
                                {
                                    code = outParam.DeviceCode;
                                }

                                _isFirstTry = false;
                            }, true);
                        }

                        // The error flags only affect the current request, so they are cleared
                        // here and the next request tries the stored code again.
                        _codeError = false;
                        _deviceTemporarilyBlocked = false;

                        return code;
                    },
                    GetOsmData = async (Exception ex) =>
                    {
                        // The exception that caused the prompt picks the extra message shown in
                        // the dialog; a null or other exception type leaves it empty.
                        var extraInfo = string.Empty;
                        if (ex is ConnectionException)
                        {
                            extraInfo = Resources.ProblemWithSerialNumber;
                        }else if (ex is WrongCodeException)
                        {
                            extraInfo = Resources.InvalidAccessCode;
                        }
                        else if (ex is DeviceTemporarilyBlockedException)
                        {
                            extraInfo = Resources.DeviceIsTemporarilyBlocked;
                        }

                        OsmDataModel result = null;

                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            // The dialog is prefilled with the OSM serial number, device code and
                            // device type stored in the app configuration, so the user only
                            // corrects what is wrong.
                            var passwordModel = new PasswordDialogParams
                            {
                                DialogType = PasswordDialogType.OsmData,
                                IsFirstTry = _isFirstTry,
                                SerialNumber = _appConfigurationService.GetOsmSerial(),
                                DeviceCode = _appConfigurationService.GetOsmDeviceCode(),
                                DeviceType = _appConfigurationService.GetOsmDeviceType()
                            };
                            var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            dialog.ExtraInfo = extraInfo;

                            var outParam = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, passwordModel, cancellationToken: token);
                            // A dismissed dialog cancels the read and null is returned; unlike
                            // GetSnapCode, the progress dialog is not closed here.
                            if (outParam == null)
                            {
                                viewModel.TokenSource.Cancel();
                            }
                            else
                            {
                                result = new OsmDataModel
                                {
                                    DeviceCode = outParam.DeviceCode,
                                    SerialNumber = outParam.SerialNumber,
                                    Devicetype = outParam.DeviceType
                                };
                            }

                            _isFirstTry = false;
                        }, true);

                        return result;
                    },

                    GetOsmPassword = async () =>
                    {
                        string result = null;

                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var passwordModel = new PasswordDialogParams
                            {
                                DialogType = PasswordDialogType.OsmPassword,
                                IsFirstTry = _isFirstTryOsmPassword,
                                Password = _appConfigurationService.GetOsmPassword()
                            };
                            var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();

                            var outParam = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, passwordModel, cancellationToken: token);
                            if (outParam == null)
                            {
                                viewModel.TokenSource.Cancel();
                            }
                            else
                            {
                                result = outParam.Password;
                            }

                            _isFirstTryOsmPassword = false;
                        }, true);

                        return result;
                    }
                }
            };
        }

        /// <summary>
        /// Stores the data returned by the connection service in _smartDeviceReadData, which
        /// StartReadSmartDevice returns to its caller.
        /// </summary>
        private void ReadSmartDevice(ProgressDialogViewModel viewModel, CancellationToken token)
        {
            var service = Mvx.IoCProvider.Resolve<IConnectionService>();
            var readModel = GetBasicConnectionFeedbackModel(viewModel, token);
            _smartDeviceReadData = service.ReadSmartDeviceData(readModel, _smartDeviceReadId, _smartDeviceAdvancedIds);
        }

        private void ReadConfiguration(ProgressDialogViewModel viewModel, CancellationToken token)
        {
            var service = Mvx.IoCProvider.Resolve<IConnectionService>();
            var readModel = GetBasicConnectionFeedbackModel(viewModel, token);
                               
            var readDevice = service.ReadConfiguration(readModel);

            // Stops before any shared state is changed if the read was cancelled while the
            // connection service was running.
            token.ThrowIfCancellationRequested();

            // A null device leaves the context unchanged and the method returns without an
            // exception.
            if (readDevice != null)
            {
                var config = readDevice.Config;

                var eventsModel = _eventService.GetEvents(readDevice);
                var observableDevice = ObservableDeviceFactory.Create(readDevice, eventsModel);

                try
                {
                    // The read config is serialized and then deserialized through the memory map
                    // service before the context is replaced.
                    var bytes = _memoryMapService.Serialize(config);
                    _memoryMapService.Deserialize(bytes, false);

                    // The context is updated before the required modules and channels are worked
                    // out, and the new configuration is published only after that.
                    _context.CurrentContext = readDevice;
                    _context.ObservableDevice = observableDevice;

                    _readDeviceRequiredModules = _deviceService.GetConfigRequiredModules(readDevice);
                    
                    AddConnectionChannelsBasingOnModules(readDevice, observableDevice);

                    _configurationService.PublishNewConfiguration();
                    _messenger.Publish(new ConfigurationLoadedMessage(this, false, true, false));
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a monitoring channel for each communication module the device reports, but never a
        /// second channel of a type already present. Ethernet and Wi-Fi get priority 1 and cellular
        /// gets priority 2. For example, a device with ETH_PHY and GSM_MODEM that already has an
        /// Ethernet channel only gains a cellular channel with priority 2.
        /// </summary>
        private void AddConnectionChannelsBasingOnModules(IDevice originalDevice, IObservableDevice observableDevice)
        {
            if (originalDevice.Modules.Contains(DeviceModule.ETH_PHY))
            {
                if(observableDevice.MonitoringChannels.All(c=>c.Type!=ChannelType.Ethernet))
                    observableDevice.MonitoringChannels.Add(new EthernetChannel
                    {
                        Priority = 1
                    });
            }

            if (originalDevice.Modules.Contains(DeviceModule.GSM_MODEM))
            {
                if (observableDevice.MonitoringChannels.All(c => c.Type != ChannelType.CellularNetwork))
                    observableDevice.MonitoringChannels.Add(new CellularNetworkChannel
                    {
                        Priority = 2
                    });
            }
            
            if (originalDevice.Modules.Contains(DeviceModule.WIFI_MODEM))
            {
                if (observableDevice.MonitoringChannels.All(c => c.Type != ChannelType.Wifi))
                    observableDevice.MonitoringChannels.Add(new WifiChannel
                    {
                        Priority = 1
                    });
            }
        }

        /// <summary>
        /// Ends the connection only when the connection type is OSM server. Being async void, it
        /// lets callers carry on without waiting, and any exception from EndConnection is
        /// swallowed.
        /// </summary>
        private async void CloseConnection()
        {
            if (_appConfigurationService.GetConnectionType() == ConnectionType.OsmServer)
            {
                var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
                try
                {
                    await Task.Run(() => { connectionService.EndConnection(true); });
                }
                catch
                {
                    // ignored
                }
            }
        }
    }
}
