/*
 * Runs a firmware update for the connected device inside a dialog and turns its progress into
 * bindable state. Update sets up the run and calls TryUpdateFirmware on a background task.
 * TryUpdateFirmware passes the connection service a feedback model whose callbacks push step
 * numbers and progress into CurrentStep and Progress, and show password, device data and
 * compatibility dialogs on the main thread. Exceptions become info dialogs, retries with a new
 * access code, or a failed step. UpdateSteps must run before Update, because Update, ResetProgress
 * and the power and safe-mode handlers rely on Steps and _connectionService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;
using Resource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class FirmwareUpdateBaseViewModel : BaseDialogViewModel, IFirmwareUpdateViewModel
    {
        private int _progress;
        private UniversalValue _currentStep;
        private IList<ProgressStep> _steps;
        private bool _inProgress;
        private bool _isFinished;
        private string _errorText;
        private bool _displayConnectionButton;
        /// <summary>
        /// Both flags are set to true at the start of each Update and cleared once the matching
        /// dialog has been shown, so later prompts in the same run are passed IsFirstTry = false.
        /// </summary>
        private bool _isFirstTryOsmPassword;
        private bool _isFirstTry;
        private bool caughtCancellation;
        private MvxSubscriptionToken _connectionSettingsToken;
        /// <summary>
        /// Assigned only in UpdateSteps; the power and safe-mode handlers in TryUpdateFirmware call
        /// EndConnection on this field rather than on a freshly resolved service.
        /// </summary>
        protected IConnectionService _connectionService;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IFirmwareService _firmwareService;
        private readonly ISerialPortChecker _serialPortChecker;

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        public UniversalValue CurrentStep
        {
            get => _currentStep;
            set
            {
                SetProperty(ref _currentStep, value);
                // _steps must already be set, because setting CurrentStep before Steps has a value
                // fails here; Steps and IsIndeterminate are raised because both depend on the
                // current step.
                _steps.SetCurrentStep(value);
                RaisePropertyChanged(() => Steps);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        public IList<ProgressStep> Steps
        {
            get => _steps;
            set => SetProperty(ref _steps, value);
        }

        public bool IsIndeterminate
        {
            // Indeterminate only while the current step's ParamAsBool flag is set, the run is not
            // finished and no error text is shown; ResetProgress sets ErrorText to an empty
            // string, which still counts as no error.
            get => CurrentStep != null && !IsFinished && CurrentStep.ParamAsBool && string.IsNullOrEmpty(ErrorText);
        }

        public bool InProgress
        {
            get => _inProgress;
            set
            {
                // Starting a run clears any earlier finished state, so StepsVisible and
                // IsIndeterminate reflect the new run.
                if (value)
                {
                    IsFinished = false;
                }

                // Also sets a static flag on WindowHelper, so window code can see that an update
                // is running.
                WindowHelper.FirmwareUpdating = value;

                SetProperty(ref _inProgress, value);
                // The dialog button reads Stop while an update runs and Close otherwise.
                CancelText = value ? Resource.Stop : Resource.Close;
                RaisePropertyChanged(() => StepsVisible);
            }
        }

        public bool IsFinished
        {
            get => _isFinished;
            set
            {
                SetProperty(ref _isFinished, value);
                RaisePropertyChanged(() => StepsVisible);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        public string CancelText
        {
            get => _cancelText;
            set => SetProperty(ref _cancelText, value);
        }

        public string ErrorText
        {
            get => _errorText;
            set
            {
                SetProperty(ref _errorText, value);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        public bool DisplayConnectionButton
        {
            get => _displayConnectionButton;
            set => SetProperty(ref _displayConnectionButton, value);
        }

        public override string Title => Resource.FirmwareUpdate;
        public bool ErrorCaught { get; private set; }
        /// <summary>
        /// ErrorCaught raises no change notification of its own, so the view sees its new value
        /// only when InProgress or IsFinished next raises StepsVisible.
        /// </summary>
        public bool StepsVisible => ErrorCaught || InProgress || IsFinished;
        public event Action Closing;
        public event Action Retry;
        private string _cancelText = Resource.Close;

        protected FirmwareUpdateBaseViewModel(IAppConfigurationService appConfigurationService, IFirmwareService firmwareService, ISerialPortChecker serialPortChecker)
        {
            _appConfigurationService = appConfigurationService;
            _firmwareService = firmwareService;
            _serialPortChecker = serialPortChecker;
        }

        public override Task Initialize()
        {
            var task = base.Initialize();
            // The token is kept so CloseCommand can unsubscribe; with a strong reference the
            // handler stays subscribed until that happens.
            _connectionSettingsToken = _messenger.SubscribeOnMainThread<ConnectionSettingsSavedMessage>(ConnectionSettingsSaved, MvxReference.Strong);
            return task;
        }

        private void ConnectionSettingsSaved(ConnectionSettingsSavedMessage obj)
        {
            try
            {
                // A saved connection settings message asks the host to retry through the Retry
                // event, and any exception from its handlers is swallowed.
                Retry?.Invoke();
            }
            catch
            {
                // ignored
            }
        }

        protected async Task ShowInfoDialog(string message, bool? state = false, bool displayConnection = true)
        {
            var vsm = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            vsm.Title = Resource.FirmwareUpdate;
            vsm.InfoMessage = message;
            // Maps the tri-state argument to a dialog style: false (the default) gives an error,
            // null gives an alert, and true gives OK. For example, null yields IsError false,
            // IsAlert true and IsOk false.
            vsm.IsError = state != null && !(bool)state;
            vsm.IsAlert = state == null;
            vsm.IsOk = (bool)(state ?? false);
            vsm.DisplayConnectionButton = displayConnection;
            vsm.HostingModel = this;
            await _navigationService.Navigate(vsm);
        }

        public override async Task CloseCommand()
        {
            // Unsubscribing first means a settings save made during shutdown no longer raises
            // Retry.
            _messenger.Unsubscribe<ConnectionSettingsSavedMessage>(_connectionSettingsToken);
            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
            {
                CloseConnection();
                // While an update is running this only cancels it and leaves the dialog open;
                // navigation closes and Closing fires only when InProgress is false.
                TokenSource?.Cancel();

                if (!InProgress)
                {
                    await _navigationService.Close(this);
                    Closing?.Invoke();
                }
            });
        }

        protected void UpdateSteps()
        {
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            // Steps comes from the connection service's step list for firmware updates, so the
            // list depends on the current connection configuration.
            Steps = _connectionService.GetConnectionSteps(ConnectionTaskType.UpdateFirmware).ToProgressSteps();
        }

        public override void Prepare()
        {
            base.Prepare();

            InProgress = false;
            ErrorCaught = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            InProgress = false;
            ErrorCaught = false;
            ErrorText = null;
            CancelText = Resource.Close;
        }

        /// <summary>
        /// If the configuration port is busy, the method shows an error dialog without the
        /// connection button and returns before any state changes. Otherwise it uses the caller's
        /// token source, or a new one, for every cancellation in the run.
        /// </summary>
        protected virtual async Task Update(byte[] firmwareData, CancellationTokenSource tokenSource = null, Action closeAction = null)
        {
            caughtCancellation = false;
            _isFirstTry = true;
            _isFirstTryOsmPassword = true;
            bool result = false;

            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resource.DeviceIsOccupied, false, false);
                return;
            }
            ErrorCaught = false;
            InProgress = true;
            TokenSource = tokenSource ?? new CancellationTokenSource();

            // Steps must hold at least one entry, because First throws on an empty list.
            Steps.First().IsCurrent = true;

            ResetProgress();

            try
            {
                // When the token is cancelled, the continuation is cancelled and awaiting it
                // throws TaskCanceledException, which the catch below handles.
                await Task.Run(async () =>
                {
                    result = await TryUpdateFirmware(firmwareData, closeAction);
                }, TokenSource.Token)
                .ContinueWith(async t =>
                {
                    // A cancelled run leaves the steps unmarked; otherwise a false result marks
                    // whichever step was current as failed, which also covers an exception that
                    // escaped TryUpdateFirmware and faulted the first task.
                    if (!TokenSource.Token.IsCancellationRequested && !result)
                    {
                        Steps.First(s => s.IsCurrent).IsFailed = true;
                        ErrorCaught = true;
                    }

                    if (result)
                    {
                        // On success closeAction runs before every step is marked done.
                        closeAction?.Invoke();
                        CorrectFinishAcion();
                    }

                }, TokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                caughtCancellation = true;
                // InProgress is still true at this point, so CloseCommand cancels and ends the
                // connection but does not close the dialog.
                await CloseCommand();
                if (!string.IsNullOrEmpty(ErrorText))
                {
                    // An error text set before the cancellation keeps the error visible.
                    ErrorCaught = true;
                }
            }
            finally
            {
                CloseConnection();
                // Clearing InProgress restores the Close button text and clears the WindowHelper
                // flag, whatever the outcome.
                InProgress = false;
            }
        }

        /// <summary>
        /// Marks every step done and none current or failed, fills the bar to 100, sets IsFinished
        /// and publishes a success snack bar.
        /// </summary>
        private void CorrectFinishAcion()
        {
            foreach (var step in Steps)
            {
                step.IsDone = true;
                step.IsCurrent = false;
                step.IsFailed = false;
            }

            Progress = 100;

            IsFinished = true;
            _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.FirmwareUpdatedSuccessfully)));
        }

        /// <summary>
        /// Returns true only when the connection service's UpdateFirmware returns without throwing.
        /// Retries call this method again, passing an access code in firmwareCode when one is
        /// known, and each retry resets neither the token nor the first-try flags.
        /// </summary>
        private async Task<bool> TryUpdateFirmware(byte[] firmwareData, Action closeAction = null, string firmwareCode = null)
        {
            var token = TokenSource.Token;
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            try
            {
                UpdateFirmware(firmwareData, token, firmwareCode);
                return true;
            }
            catch (TaskCanceledException)
            {
                closeAction?.Invoke();
                return false;
            }
            catch (DeficiencyOfPowerException)
            {
                _connectionService.EndConnection();
                // A null state shows this message in alert style.
                await ShowInfoDialog(Resource.DeficiencyOfPower, state: null);
                return false;
            }
            catch (UpdateInSafeModeException)
            {
                _connectionService.EndConnection();
                // With the default state, this message shows in error style.
                await ShowInfoDialog(Resource.UpdatingFailedSafeMode);
                return false;
            }
            catch (Exception e) when (e is WrongOsmPaswordException || e is OsmConnectionDataException)
            {
                // The relay's prompt (OSM password or data) was answered: try again with the answer.
                return !token.IsCancellationRequested && await TryUpdateFirmware(firmwareData, closeAction, firmwareCode);
            }
            catch (Exception e)
            {
                Console.WriteLine($"FirmwareUpdateBaseViewModel exception type: {e.GetType()}");

                //try to handle all
                if (e is ConnectionException
                    || e is WrongDataContentException
                    || e is InvalidOperationException
                    || e is WrongCodeException
                    || e is FirmwareUpdateException { IsWrongCode: true }
                    || e is DeviceTemporarilyBlockedException)
                {
                    // A wrong code arrives either as WrongCodeException or as a
                    // FirmwareUpdateException with IsWrongCode; the second case is turned into a
                    // new WrongCodeException so both share one path.
                    var fx = e as WrongCodeException ?? (e is FirmwareUpdateException { IsWrongCode: true } ? new WrongCodeException() : null);
                    if (fx != null)
                    {
                        // When the exception already carries a code, the connection is ended and
                        // the update is retried with that code without asking the user.
                        if (!string.IsNullOrEmpty(fx.Code))
                        {
                            //retry with new code
                            if (connectionService != null)
                            {
                                connectionService.EndConnection();
                            }
                            return await TryUpdateFirmware(firmwareData, closeAction, fx.Code);
                        }

                        // Otherwise the user is asked for a code; a dismissed dialog or an empty
                        // entry ends the attempt with false.
                        firmwareCode = await AskForFirmwareCode();
                        if (!string.IsNullOrEmpty(firmwareCode))
                        {
                            return await TryUpdateFirmware(firmwareData, closeAction, firmwareCode);
                        }
                    }

                    // The other listed exceptions, and wrong codes without a usable code, end with
                    // closeAction and false, so Update marks the current step failed.
                    closeAction?.Invoke();
                    return false;
                }

                // Any other exception is rethrown after its type is written to the console.
                throw;
            }
        }

        private void UpdateFirmware(byte[] firmwareData, CancellationToken token, string firmwareCode)
        {
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();

            // The call is synchronous and runs on the background task started by Update; the
            // callbacks below are how the service reports back and asks for input.
            connectionService.UpdateFirmware(new FirmwareUpdateInputModel
            {
                Token = token,
                IsFirstTryConnection = _isFirstTry,
                FirmwareData = firmwareData,
                FirmwareCode = firmwareCode,
                ConnectionFeedback = new ConnectionFeedbackModel
                {
                    UpdateStepNumber = e => { CurrentStep = e; },
                    ChangeProgressValue = e => { Progress = e; },
                    ReceivedMessageFromDevice = () => { },
                    GetOsmData = async ex =>
                    {
                        // The hint shown in the device data dialog depends on the exception passed
                        // in, and other exception types leave it empty.
                        string extraInfo = string.Empty;
                        if (ex is ConnectionException)
                        {
                            extraInfo = Resource.ProblemWithSerialNumber;
                        }
                        else if (ex is WrongCodeException)
                        {
                            extraInfo = Resource.InvalidAccessCode;
                        }
                        else if (ex is DeviceTemporarilyBlockedException)
                        {
                            extraInfo = Resource.DeviceIsTemporarilyBlocked;
                        }

                        OsmDataModel result = null;

                        // Dialogs are opened on the main thread because these callbacks run on the
                        // background task.
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var dialogParams = new PasswordDialogParams
                            {
                                DialogType = PasswordDialogType.OsmData,
                                IsFirstTry = _isFirstTry,
                                SerialNumber = _appConfigurationService.GetOsmSerial(),
                                DeviceCode = _appConfigurationService.GetOsmDeviceCode(),
                                DeviceType = _appConfigurationService.GetOsmDeviceType()
                            };

                            var vmm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            vmm.ExtraInfo = extraInfo;
                            vmm.HostingModel = this;
                            var data = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(vmm, dialogParams, cancellationToken: token);
                            // Dismissing the dialog cancels the whole run through TokenSource, and
                            // the callback then returns null.
                            if (data == null)
                            {
                                TokenSource.Cancel();
                            }
                            else
                            {
                                result = new OsmDataModel
                                {
                                    DeviceCode = data.DeviceCode,
                                    SerialNumber = data.SerialNumber
                                };
                            }

                            // After the first device data prompt, later ones are shown as retries.
                            _isFirstTry = false;
                        });

                        return result;
                    },
                    GetOsmPassword = async () =>
                    {
                        string result = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var dialogParams = new PasswordDialogParams
                            {
                                DialogType = PasswordDialogType.OsmPassword,
                                IsFirstTry = _isFirstTryOsmPassword,
                                Password = _appConfigurationService.GetOsmPassword()
                            };

                            var vm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            vm.HostingModel = this;
                            var data = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(vm, dialogParams, cancellationToken: token);
                            if (data == null)
                            {
                                // As with device data, a dismissed password dialog cancels the run
                                // and returns null.
                                TokenSource.Cancel();
                            }
                            else
                            {
                                result = data.Password;
                            }

                            _isFirstTryOsmPassword = false;
                        });
                        return result;
                    },
                    CheckFirmwareVersion = async (deviceFirmware, connectedDevice) =>
                    {
                        bool continueOperation = false;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            // Continues only if the firmware is compatible or the user confirms
                            // the incompatibility warning with OK; any other answer returns false.
                            if (_firmwareService.NotCompatible(deviceFirmware, connectedDevice.Properties.MinimumRecommendedFirmwareVersion))
                            {
                                var vm = DialogAssistant.AskUser(DialogType.FirmwareIncompatibleConfiguration, new[] { connectedDevice.Type.EnumDescriptionToString(), deviceFirmware, connectedDevice.Properties.MinimumRecommendedFirmwareVersion });
                                vm.HostingModel = this;
                                var result = await _navigationService.Navigate<DialogResult>(vm);
                                if (result == DialogResult.Ok)
                                {
                                    continueOperation = true;
                                }
                            }
                            else
                            {
                                continueOperation = true;
                            }
                        });

                        return continueOperation;
                    }
                }
            });
        }

        /// <summary>
        /// Acts only for MiniProg connections: EndConnection(true) runs on the thread pool and any
        /// error is ignored. Because the method is async void, callers do not wait for the
        /// connection to end.
        /// </summary>
        private async void CloseConnection()
        {
            if (_appConfigurationService.GetConnectionType() == ConnectionType.MiniProg)
            {
                var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
                try
                {
                    await Task.Run(() =>
                    {
                        connectionService.EndConnection(true);
                    });
                }
                catch
                {
                    // ignored
                }
            }
        }

        public async void ShowConnectionSettingsCommand()
        {
            // DoEventsMessage is published before the settings dialog opens.
            _messenger.Publish(new DoEventsMessage(this));

            var vm = (BaseDialogViewModel)Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
            await _navigationService.Navigate(vm);
        }

        /// <summary>
        /// Shows an error in the dialog itself instead of a separate info dialog; the connection
        /// button is shown unless the caller turns it off.
        /// </summary>
        public void DisplayErrorInfo(string message, bool displayConnection = true)
        {
            ErrorCaught = true;
            ErrorText = message;
            DisplayConnectionButton = displayConnection;
        }

        private async Task<string> AskForFirmwareCode()
        {
            string code = null;
            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
            {
                var dialogParams = new PasswordDialogParams
                {
                    DialogType = PasswordDialogType.FirmwareCode,
                    IsFirstTry = _isFirstTry
                };

                var vm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                vm.HostingModel = this;
                var data = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(vm, dialogParams);
                // The code is read from the returned DeviceCode field and is null when the dialog
                // is dismissed.
                code = data?.DeviceCode;
                _isFirstTry = false;
            }, true);

            return code;
        }

        /// <summary>
        /// Clears error state and all step flags, makes the first step current and sets progress to
        /// 0; Steps must not be empty.
        /// </summary>
        protected void ResetProgress()
        {
            ErrorCaught = false;
            ErrorText = string.Empty;
            DisplayConnectionButton = false;
            foreach (var step in Steps)
            {
                step.IsCurrent = false;
                step.IsDone = false;
                step.IsFailed = false;
            }

            Steps.First().IsCurrent = true;
            Progress = 0;
        }
    }
}
