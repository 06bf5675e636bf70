/*
 * Runs a restore-to-defaults operation on the current device. RestoreDefaultsCommand first turns
 * away OSM server connections and a busy configuration port. It then builds the progress steps and
 * asks the user to confirm. StartRestoreDefaultsCommand shows the progress dialog and runs
 * TryRestoreDefaults on a worker thread. RestoreDefaults loads a blank device description from the
 * assets and hands it to the connection service, whose callbacks update progress and ask for an
 * access code. The flags _codeError, _deviceTemporarilyBlocked and _isFirstTry are shared by the
 * exception handlers and that code callback, and they decide whether a stored code is used and
 * which password dialog appears.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using System.Threading;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using Application.Core.Domain.Connection;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Utils;
using Application.Core.Services;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.MvvmApp.Messages;
using Application.Core.DataContext;
using Application.Core.Exceptions;
using Application.Core.Domain.Device;
using Application.Core.Models;
using Application.Core.MvvmApp.Models;
using Application.Core.Factories;
using Resources = Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class RestoreDefaultsViewModel : BaseViewModel
    {
        public override string Title => Resources.Resource.RestoringDefaults;

        /// <summary>
        /// Not readonly because RestoreDefaultsCommand resolves a new instance on each run, and
        /// that instance supplies both the progress steps and the restore call.
        /// </summary>
        private IConnectionService _connectionService;

        private readonly IEmiService _emiService;
        private readonly IDeviceService _deviceService;
        private readonly ISerialPortChecker _serialPortChecker;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IAssetsService _assetsService;
        private readonly IDataContext _context;
        private readonly IConfigurationService _configurationService;

        private RestoreDefaultsDialogViewModel _restoreDefaultsDialogViewModel;

        private ProgressDialogViewModel _progressDialog;

        /// <summary>
        /// Set when the device rejects the code or reports it is blocked, so the next code request
        /// skips the stored code and asks the user; cleared once a code has been returned.
        /// </summary>
        private bool _codeError;
        private bool _deviceTemporarilyBlocked;
        /// <summary>
        /// Set to true at the start of each RestoreDefaultsCommand and to false after the first
        /// password dialog, so only that first dialog is told it is the first try.
        /// </summary>
        private bool _isFirstTry;

        public RestoreDefaultsViewModel
        (
            IEmiService emiService,
            IAssetsService assetsService,
            IAppConfigurationService appConfigurationService,
            IDeviceService deviceService,
            ISerialPortChecker serialPortChecker,
            IDataContext context,
            IConnectionService connectionService,
            IConfigurationService configurationService
        )
        {
            _emiService = emiService;
            _appConfigurationService = appConfigurationService;
            _deviceService = deviceService;
            _assetsService = assetsService;
            _context = context;
            _serialPortChecker = serialPortChecker;
            _connectionService = connectionService;
            _configurationService = configurationService;

            // Built once per view model and reused across retries; CannotCancel stays true while a
            // restore is running.
            _progressDialog = Mvx.IoCProvider.IoCConstruct<ProgressDialogViewModel>();
            _progressDialog.Title = Resources.Resource.RestoringDefaults;
            _progressDialog.CancelText = Resources.Resource.Cancel1;
            _progressDialog.CannotCancel = true;
        }

        public async Task<bool> RestoreDefaultsCommand()
        {
            // Both early exits return false without opening the confirmation dialog or touching
            // the progress steps.
            if (_appConfigurationService.GetConnectionType() == ConnectionType.OsmServer)
            {
                await ShowInfoDialog(Resources.Resource.RestoreDefaultsOsmServerConnectionNotSupported, false);
                return false;
            }

            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resources.Resource.DeviceIsOccupied, false);
                return false;
            }

            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            // First() needs at least one step for the RestoreDefault task; with none it throws
            // before the user is asked anything.
            _progressDialog.Steps = _connectionService.GetConnectionSteps(ConnectionTaskType.RestoreDefault, null).ToProgressSteps();
            var firstStep = _progressDialog.Steps.First();
            firstStep.IsCurrent = true;

            _isFirstTry = true;

            _restoreDefaultsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RestoreDefaultsDialogViewModel>();
            _restoreDefaultsDialogViewModel.Title = Resources.Resource.RestoringDefaults;

            var deviceType = Functions.EnumDescriptionToString(_context.CurrentContext.Type);
            _restoreDefaultsDialogViewModel.ConfirmationMessage =
                string.Format(Resources.Resource.RestoreDefaultsConfirmationTemplate, deviceType);

            // Only a true answer starts the restore; any other answer skips it, and the method
            // returns false.
            var answer = await _navigationService.Navigate<bool>(_restoreDefaultsDialogViewModel);
            

            var otherAnswer = false;
            if (answer)
            {
                otherAnswer = await StartRestoreDefaultsCommand();
                
            }
            
            return answer && otherAnswer;
        }

        /// <summary>
        /// Assigned as the dialog's RetryAction after a failure; since ShowRetry is still true at
        /// that point, the start method reuses the dialog that is already visible.
        /// </summary>
        private async void RestoreDefaultsRetry()
        {
            await StartRestoreDefaultsCommand();
        }

        private async Task<bool> StartRestoreDefaultsCommand()
        {
            // On a first run ShowRetry is false, so the dialog is opened; on a retry it is still
            // true from the failed attempt, so it is not navigated to a second time.
            if (!_progressDialog.ShowRetry)
                await _navigationService.Navigate(_progressDialog);

            _progressDialog.ShowRetry = false;
            _progressDialog.CannotCancel = true;

            // Each attempt gets a fresh source, because a source cancelled by the password dialog
            // cannot be un-cancelled.
            _progressDialog.TokenSource = new CancellationTokenSource();
            var token = _progressDialog.TokenSource.Token;

            _progressDialog.Reset();

            var result = false;
            try
            {
                // The continuation is itself async and is unwrapped, so this await ends only after
                // the close or retry handling inside it has finished, and a fault in it is caught
                // here.
                await Task.Run(async () => { result = await TryRestoreDefaults(_progressDialog); }, token)
                .ContinueWith(async t =>
                {
                    // Success or a cancel closes both the progress dialog and this view model; any
                    // other outcome marks the current step as failed and enables the Retry and
                    // Cancel buttons.
                    if (token.IsCancellationRequested || result)
                    {
                        _progressDialog.ShowRetry = false;
                        await _progressDialog.CloseCommand();
                        await CloseCommand();
                    }
                    else
                    {
                        // Expects one step to be marked current; the steps were reset just before
                        // the attempt.
                        _progressDialog.Steps.First(s => s.IsCurrent).IsFailed = true;
                        _progressDialog.ShowRetry = true;
                        _progressDialog.CannotCancel = false;
                        _progressDialog.RetryAction = RestoreDefaultsRetry;
                    }

                    if (result)
                    {
                        _messenger.Publish(new SnackBarMessage(this,
                            SnackBarMessageFactory.CorrectMessage(Resources.Resource.DefaultsRestoralSuccessful)));
                        // Sets the configuration service's ConfigurationReRead flag, and only
                        // after a successful restore.
                        _configurationService.ConfigurationReRead = true;
                    }
                }, token, TaskContinuationOptions.None,
                    SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Current).Unwrap();
            }
            catch (TaskCanceledException)
            {
                // Reached when the token is cancelled, for example by the password dialog. The
                // continuation is then cancelled, and awaiting the unwrapped task throws here
                // instead of running the close-or-retry branch.
                _progressDialog.ShowRetry = false;
                _messenger.Publish(new SnackBarMessage(this,
                    SnackBarMessageFactory.AlertMessage(Resources.Resource.OperationWasCancelled)));
                await _progressDialog.CloseCommand();
                await CloseCommand();
            }
            finally
            {
                // Runs after every outcome, including a failure that leaves the Retry button
                // showing.
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Every branch of the loop returns, so it runs at most once per call. A wrong or blocked
        /// code calls this method again with the flags set, so the next code request prompts the
        /// user. Any other failure returns false early if cancellation was requested; otherwise it
        /// shows an error in the dialog and then returns false.
        /// </summary>
        private async Task<bool> TryRestoreDefaults(ProgressDialogViewModel viewModel)
        {
            while (true)
            {
                try
                {
                    RestoreDefaults(viewModel, viewModel.TokenSource.Token);
                    return true;
                }
                catch (WrongDeviceTypeException e)
                {
                    if (viewModel.TokenSource.Token.IsCancellationRequested)
                        return false;

                    _logger.Error($"Wrong device type [{e.CorrectType} - {e.WrongType}] {e}");
                    _progressDialog.DisplayErrorInfo(Resources.Resource.WrongDeviceType, true);
                }
                catch (SerialPortException e)
                {
                    if (viewModel.TokenSource.Token.IsCancellationRequested)
                        return false;

                    _logger.Error($"Cannot start connection on selected port {e}");
                    _progressDialog.DisplayErrorInfo(Resources.Resource.PortConnectionFailed, true);
                }
                catch (ConnectionException e)
                {
                    if (viewModel.TokenSource.Token.IsCancellationRequested) return false;
                    _logger.Error($"Connection failed {e}");
                    _progressDialog.DisplayErrorInfo(Resources.Resource.ConnectionFailed, true);
                }
                catch (WrongCodeException e)
                {
                    // Unlike the other handlers, this one does not check for cancellation; the
                    // next attempt's code request bypasses the stored code because _codeError is
                    // set.
                    _logger.Error($"Wrong pin code {e}");
                    _codeError = true;
                    return await TryRestoreDefaults(viewModel);
                }
                catch (DeviceTemporarilyBlockedException e)
                {
                    _logger.Error($"Device temporarily blocked {e}");
                    _codeError = true;
                    // Both flags are set, so the password dialog opens as the blocked variant
                    // instead of the service-code variant.
                    _deviceTemporarilyBlocked = true;
                    return await TryRestoreDefaults(viewModel);
                }
                catch (Exception e)
                {
                    if (viewModel.TokenSource.Token.IsCancellationRequested)
                        return false;

                    _logger.Error($"Problem with restoring defaults {e}");
                    _progressDialog.DisplayErrorInfo(Resources.Resource.ProblemWithRestoringDefaults, true);
                }

                return false;
            }
        }

        /// <summary>
        /// Runs synchronously on the worker thread for the whole restore, and any exception from
        /// loading, deserializing or the connection service passes to TryRestoreDefaults.
        /// </summary>
        private void RestoreDefaults(ProgressDialogViewModel viewModel, CancellationToken token)
        {
            var blankFileName = _context.CurrentContext.Properties.BlankFileName;
            var deviceContent = _assetsService.GetResourceTextAssets(blankFileName);
            IDevice device = _deviceService.DeserializeDevice(_context.CurrentContext.Type, deviceContent);
            var restoreDefaultsModel = new WriteMemoryInputModel()
            {
                Token = viewModel.TokenSource.Token,
                Device = device,
                ConnectionFeedback = new ConnectionFeedbackModel()
                {
                    UpdateStepNumber = e => { viewModel.CurrentStep = e; },
                    ChangeProgressValue = e => { viewModel.Progress = e; },
                    ReceivedMessageFromDevice = () => { },
                    GetSnapCode = async serialNumber =>
                    {
                        // On the first request _codeError is false, so the stored service or
                        // installer code for that serial number is tried. After a wrong-code
                        // failure, or when no code is stored, code is null and the user is asked.
                        var code = _codeError ? null : _appConfigurationService.GetServiceOrInstallerCode(serialNumber);
                        if (code is null)
                        {
                            // The dialog has to run on the main thread. Awaiting it guarantees
                            // that code is assigned before the value is returned to the connection
                            // service.
                            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
                            {
                                var password = new PasswordDialogParams()
                                {
                                    SerialNumber = serialNumber.ToString(),
                                    IsFirstTry = _isFirstTry,
                                    DialogType = _deviceTemporarilyBlocked ? PasswordDialogType.DeviceTemporarilyBlocked : PasswordDialogType.ServiceCode
                                };
                                var passwordDialogViewModel = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                                var passwordString = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(passwordDialogViewModel, password, null, token);

                                // A dismissed dialog or an empty code cancels the shared token and
                                // closes the progress dialog; code stays null and is returned as
                                // null.
                                if (passwordString == null || passwordString.DeviceCode == null)
                                {
                                    viewModel.TokenSource.Cancel();
                                    await viewModel.CloseCommand();
                                }
                                else code = passwordString.DeviceCode;
                                _isFirstTry = false;
                            });
                        }
                        // Resetting here means a failure bypasses the stored code for only the
                        // next single request.
                        _codeError = false;
                        _deviceTemporarilyBlocked = false;
                        return code;
                    }
                }
                
            };

            _connectionService.RestoreDefaults(restoreDefaultsModel);
        }

        /// <summary>
        /// The state maps to the dialog style as false for error, null for alert and true for OK;
        /// both callers in this class pass false, so they show an error.
        /// </summary>
        private async Task ShowInfoDialog(string message, bool? state = false)
        {
            var infoDialogViewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            infoDialogViewModel.Title = Resources.Resource.RestoringDefaults;
            infoDialogViewModel.InfoMessage = message;
            infoDialogViewModel.IsError = state == false;
            infoDialogViewModel.IsAlert = state is null;
            infoDialogViewModel.IsOk = state is true;
            infoDialogViewModel.DisplayConnectionButton = true;
            await _navigationService.Navigate(infoDialogViewModel);
        }

        /// <summary>
        /// Only MiniProg connections are ended here, and on a thread-pool thread. Because the
        /// method is async void, callers do not wait for it, and any exception from EndConnection
        /// is discarded.
        /// </summary>
        private async void CloseConnection()
        {
            if (_appConfigurationService.GetConnectionType() == ConnectionType.MiniProg)
            {
                var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
                try
                {
                    await Task.Run(() => { connectionService.EndConnection(true); });
                }
                catch
                {
                }
            }
        }
    }
}
