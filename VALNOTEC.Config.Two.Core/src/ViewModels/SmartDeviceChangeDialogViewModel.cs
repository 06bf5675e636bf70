/*
 * Runs one smart-device operation against the current device (pairing, unpairing, removing or
 * refreshing devices) inside a progress dialog, and closes the dialog with the resulting device
 * collection. Prepare stores the task type and resets state. Initialize subscribes to saved
 * connection settings and starts ChangeSmartDevicesCommand, which builds the step list, creates a
 * fresh CancellationTokenSource and awaits TryWriteCommand on a worker thread. The write methods
 * pass a WriteMemoryInputModel whose callbacks move CurrentStep and Progress and prompt for codes
 * and passwords on the main thread; dismissing a prompt cancels the shared TokenSource. After a
 * failed run the current step is marked failed and RetryAction is armed, so Retry or a settings
 * save reruns the operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels {
    public partial class SmartDeviceChangeDialogViewModel : BaseDialogViewModel<ConnectionTaskType, ICollection<SmartDevice>> {
        private UniversalValue _currentStep;
        private IList<ProgressStep> _steps;
        private bool _isDetecting;
        private string _cancelText;
        private bool _showRetry;
        private int _progress;
        private string _errorText;
        private bool _displayConnectionButton;
        private bool _isWorking;

        private readonly IDataContext _context;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly ISmartDeviceService _smartDeviceService;
        private IConnectionService _connectionService;

        private ConnectionTaskType _connectionMode;

        /// <summary>
        /// The setter marks the step in Steps, sets IsDetecting only for
        /// ConnectionStep.DetectingDevice, and raises Steps and IsIndeterminate itself because the
        /// Steps list is not reassigned here, so SetProperty would never notify for it.
        /// </summary>
        public UniversalValue CurrentStep {
            get { return _currentStep; }
            set {
                _currentStep = value;
                Steps.SetCurrentStep(value);
                IsDetecting = value == ConnectionStep.DetectingDevice;
                RaisePropertyChanged(() => Steps);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        public IList<ProgressStep> Steps {
            get { return _steps; }
            set { SetProperty(ref _steps, value); }
        }

        public bool IsDetecting {
            get { return _isDetecting; }
            set { SetProperty(ref _isDetecting, value); }
        }

        /// <summary>
        /// Handed as-is to RemoveDevices by WriteRemoveDevices, so it must be filled before a
        /// RemoveDevices run starts.
        /// </summary>
        public List<int> DevicesToRemove { get; set; }

        public string CancelText {
            get { return _cancelText; }
            set { SetProperty(ref _cancelText, value); }
        }

        public bool ShowRetry {
            get { return _showRetry; }
            set { SetProperty(ref _showRetry, value); }
        }

        public int Progress {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }

        /// <summary>
        /// Prepare resets it to Normal. PairSmart and UnpairSmart pick the dialog title and, in
        /// WritePairUnpair, decide how ChangedDeviceId is derived.
        /// </summary>
        public SnapL_ControlPanelMode ControlMode { get; set; }

        public int ChangedDeviceId { get; private set; }

        public string ErrorText {
            get { return _errorText; }
            set {
                SetProperty(ref _errorText, value);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        public bool DisplayConnectionButton {
            get { return _displayConnectionButton; }
            set { SetProperty(ref _displayConnectionButton, value); }
        }

        public bool IsWorking {
            get { return _isWorking; }
            set { SetProperty(ref _isWorking, value); }
        }

        public ICollection<SmartDevice> NewSmartDevices { get; private set; }

        /// <summary>
        /// True only while the current step's ParamAsBool flag is set and no error text is shown.
        /// For example, a step with ParamAsBool true and ErrorText "" gives true, and setting any
        /// error text turns it false; this is why the ErrorText setter raises it too.
        /// </summary>
        public bool IsIndeterminate => CurrentStep != null && CurrentStep.ParamAsBool && string.IsNullOrEmpty(ErrorText);

        public SmartDeviceChangeDialogViewModel(IAppConfigurationService appConfigurationService, IDataContext context,
            ISmartDeviceService smartDeviceService) {
            _appConfigurationService = appConfigurationService;
            _context = context;
            _smartDeviceService = smartDeviceService;
        }

        /// <summary>
        /// When set, GetSnapCode skips the stored service or installer code and prompts instead.
        /// _deviceTemporarilyBlocked switches that prompt to its blocked variant. Both are cleared
        /// after each code request and by Reset.
        /// </summary>
        private bool _codeError;
        private bool _deviceTemporarilyBlocked;

        /// <summary>
        /// Stays null until a run fails, then points at ChangeSmartRetryCommand, so settings saves
        /// before the first failure do nothing.
        /// </summary>
        private Action RetryAction;

        /// <summary>
        /// A settings save while steps exist and a retry is armed restarts the operation at once.
        /// </summary>
        private void ConnectionSettingsSaved(ConnectionSettingsSavedMessage obj) {
            if (Steps == null || RetryAction == null) {
                return;
            }

            RetryCommand();
        }

        /// <summary>
        /// Set only when a run ends through TaskCanceledException; cleared at the start of each run
        /// and by Reset.
        /// </summary>
        private bool _caughtCancellation;

        /// <summary>
        /// Passed as IsFirstTry to the password dialogs and cleared after the first prompt, so
        /// later prompts are shown as repeats. Reset sets both back to true.
        /// </summary>
        private bool _isFirstTryOsmPassword, _isFirstTry;

        private MvxSubscriptionToken _connectionSettingsToken;

        /// <summary>
        /// The subscription is made before the first run so that a settings change during the
        /// dialog can trigger a retry; the returned task finishes when the first run does.
        /// </summary>
        public override Task Initialize() {
            base.Initialize();
            _connectionSettingsToken = _messenger.SubscribeOnMainThread<ConnectionSettingsSavedMessage>(ConnectionSettingsSaved);
            return ChangeSmartDevicesCommand();
        }

        /// <summary>
        /// Runs before Initialize, so Steps is still null here and Reset only clears flags and
        /// status.
        /// </summary>
        public override void Prepare(ConnectionTaskType connMode) {
            _connectionMode = connMode;
            ControlMode = SnapL_ControlPanelMode.Normal;
            CancelText = Resource.Cancel1;
            Reset();
        }

        /// <summary>
        /// Releases the settings subscription taken in Initialize before the dialog closes.
        /// </summary>
        public override Task CloseCommand() {
            _messenger.Unsubscribe<ConnectionSettingsSavedMessage>(_connectionSettingsToken);
            return base.CloseCommand();
        }

        /// <summary>
        /// Cancels the running operation's token, then closes with a null result, so the caller
        /// receives no device collection.
        /// </summary>
        public async void CancelCommand() {
            ShowRetry = false;
            TokenSource?.Cancel();
            await CloseCommand(null);
        }

        /// <summary>
        /// Step marks and flags are cleared before rerunning. With no RetryAction armed, only the
        /// reset happens.
        /// </summary>
        public void RetryCommand() {
            Reset();
            RetryAction?.Invoke();
        }

        /// <summary>
        /// Turns IsWorking on and clears any error and connection button. When Steps exists, every
        /// step mark is cleared and the first step becomes current, which requires at least one
        /// step.
        /// </summary>
        private void Reset() {
            _isFirstTryOsmPassword = true;
            _isFirstTry = true;
            _caughtCancellation = false;
            _codeError = false;
            _deviceTemporarilyBlocked = false;
            ChangedDeviceId = 0;
            IsDetecting = false;
            IsWorking = true;
            ErrorText = string.Empty;
            DisplayConnectionButton = false;
            NewSmartDevices = null;
            if (Steps != null) {
                foreach (var step in Steps) {
                    step.IsCurrent = false;
                    step.IsDone = false;
                    step.IsFailed = false;
                }

                Steps.First().IsCurrent = true;
            }

            Progress = 0;
        }

        /// <summary>
        /// The tri-state flag selects the dialog style: false (the default) shows an error, true
        /// shows success, and null shows an alert.
        /// </summary>
        private async Task ShowInfoDialog(string message, bool? state = false, bool displayConnection = true) {
            var dialog = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            dialog.Title = Title;
            dialog.InfoMessage = message;
            dialog.IsError = state.HasValue && !state.Value;
            dialog.IsAlert = !state.HasValue;
            dialog.IsOk = state.HasValue && state.Value;
            dialog.DisplayConnectionButton = displayConnection;
            await _navigationService.Navigate(dialog);
        }

        /// <summary>
        /// Shows the failure inline in this dialog instead of opening another one. Clearing
        /// IsWorking stops the busy state, and setting ErrorText also turns IsIndeterminate off.
        /// </summary>
        private void DisplayErrorInfo(string message, bool displayConnection = true) {
            ErrorText = message;
            DisplayConnectionButton = displayConnection;
            IsWorking = false;
        }

        /// <summary>
        /// The settings view model is resolved through its interface and cast to
        /// BaseDialogViewModel for navigation.
        /// </summary>
        public async void ShowConnectionSettingsCommand() {
            _messenger.Publish(new DoEventsMessage(this));
            var dialog = (BaseDialogViewModel)Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
            await _navigationService.Navigate(dialog);
        }

        /// <summary>
        /// Wraps the async run so it fits the Action signature of RetryAction.
        /// </summary>
        private async void ChangeSmartRetryCommand() {
            await ChangeSmartDevicesCommand();
        }

        /// <summary>
        /// ControlMode is checked before the task type, so PairSmart or UnpairSmart wins the title.
        /// If nothing matches, the previous title stays.
        /// </summary>
        public async Task<bool> ChangeSmartDevicesCommand() {
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            if (ControlMode == SnapL_ControlPanelMode.PairSmart) {
                Title = Resource.PairingDevices;
            } else if (ControlMode == SnapL_ControlPanelMode.UnpairSmart) {
                Title = Resource.UnpairingDevices;
            } else if (_connectionMode == ConnectionTaskType.RemoveDevices) {
                Title = Resource.RemoveDevices;
            } else if (_connectionMode == ConnectionTaskType.RefreshSmart) {
                Title = Resource.ConnectionStepReadingDevices;
            }

            _caughtCancellation = false;
            var steps = _connectionService.GetConnectionSteps(_connectionMode, null);
            Steps = steps.ToProgressSteps();
            Steps.First().IsCurrent = true;
            ChangedDeviceId = 0;
            ShowRetry = false;
            // Each run gets a new token source because a cancelled one cannot be reset. The
            // callbacks and write methods read TokenSource, which ties them to this run.
            TokenSource = new CancellationTokenSource();
            var token = TokenSource.Token;
            var res = false;
            try {
                // On cancellation or success the dialog closes with NewSmartDevices; otherwise the
                // current step is marked failed and retry is armed. The continuation is registered
                // with the token, so a cancellation before it runs cancels it, and awaiting it
                // throws the TaskCanceledException handled below.
                await Task.Run(async () => { res = await TryWriteCommand(); }, token).ContinueWith((t) => {
                    if (token.IsCancellationRequested || res) {
                        ShowRetry = false;
                        return CloseCommand(NewSmartDevices);
                    }

                    Steps.First(s => s.IsCurrent).IsFailed = true;
                    ShowRetry = true;
                    RetryAction = ChangeSmartRetryCommand;
                    return null;
                }, token);
            } catch (TaskCanceledException) {
                // Cancellation still closes the dialog with whatever NewSmartDevices holds,
                // possibly null.
                _caughtCancellation = true;
                ShowRetry = false;
                res = false;
                await CloseCommand(NewSmartDevices);
            }

            // True only when TryWriteCommand reported success and no cancellation exception
            // reached this method.
            return res;
        }

        /// <summary>
        /// Every prompt callback runs on the main thread and cancels TokenSource when its dialog is
        /// dismissed, so the running write observes the cancellation.
        /// </summary>
        private WriteMemoryInputModel GetBasicWriteMemoryInputModel() {
            return new WriteMemoryInputModel {
                Token = TokenSource.Token,
                Device = _context.CurrentContext,
                ConnectionFeedback = new ConnectionFeedbackModel {
                    UpdateStepNumber = e => { CurrentStep = e; },
                    ChangeProgressValue = e => { Progress = e; },
                    ReceivedMessageFromDevice = () => { },
                    GetSnapCode = async serialNumber => {
                        // The stored code is used unless the previous one was marked wrong. A null
                        // from either source falls through to the prompt.
                        var code = _codeError ? null : _appConfigurationService.GetServiceOrInstallerCode(serialNumber);
                        if (code == null) {
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () => {
                                var param = new PasswordDialogParams {
                                    SerialNumber = serialNumber.ToString(),
                                    IsFirstTry = _isFirstTry,
                                    DialogType = _deviceTemporarilyBlocked
                                        ? PasswordDialogType.DeviceTemporarilyBlocked
                                        : PasswordDialogType.ServiceCode
                                };
                                var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                                var response = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, param, null, TokenSource.Token);
                                // Dismissing the dialog or giving no code cancels the whole
                                // operation; code stays null and is returned as such.
                                if (response == null || response.DeviceCode == null) {
                                    TokenSource.Cancel();
                                } else {
                                    code = response.DeviceCode;
                                }
                                _isFirstTry = false;
                            }, true);
                        }

                        // Cleared after every request so the next request tries the stored code
                        // again.
                        _codeError = false;
                        _deviceTemporarilyBlocked = false;
                        return code;
                    },
                    GetOsmData = async ex => {
                        // The exception type picks the hint shown in the dialog; a null or other
                        // exception leaves it empty.
                        var extraInfo = string.Empty;
                        if (ex is ConnectionException) {
                            extraInfo = Resource.ProblemWithSerialNumber;
                        } else if (ex is WrongCodeException) {
                            extraInfo = Resource.InvalidAccessCode;
                        } else if (ex is DeviceTemporarilyBlockedException) {
                            extraInfo = Resource.DeviceIsTemporarilyBlocked;
                        }
                        // Stays null when the dialog is dismissed, which also cancels the run.
                        OsmDataModel result = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () => {
                            var param = new PasswordDialogParams {
                                DialogType = PasswordDialogType.OsmData,
                                IsFirstTry = _isFirstTry,
                                SerialNumber = _appConfigurationService.GetOsmSerial(),
                                DeviceCode = _appConfigurationService.GetOsmDeviceCode(),
                                DeviceType = _appConfigurationService.GetOsmDeviceType()
                            };
                            var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            dialog.ExtraInfo = extraInfo;
                            var response = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, param, null, TokenSource.Token);
                            if (response == null) {
                                TokenSource.Cancel();
                            } else {
                                result = new OsmDataModel {DeviceCode = response.DeviceCode, SerialNumber = response.SerialNumber};
                            }
                            _isFirstTry = false;
                        }, true);
                        return result;
                    },
                    GetOsmPassword = async () => {
                        string result = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () => {
                            // The dialog is prefilled with the stored password.
                            var param = new PasswordDialogParams {DialogType = PasswordDialogType.OsmPassword, IsFirstTry = _isFirstTryOsmPassword, Password = _appConfigurationService.GetOsmPassword()};
                            var dialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            var response = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(dialog, param, null, TokenSource.Token);
                            if (response == null) {
                                TokenSource.Cancel();
                            } else {
                                result = response.Password;
                            }
                            _isFirstTryOsmPassword = false;
                        }, true);
                        return result;
                    }
                }
            };
        }

        /// <summary>
        /// With PairSmart, ChangedDeviceId is the serial of the device built from the returned
        /// packet sections. Otherwise it is the first returned device's serial, keeping the
        /// previous value (0 after a reset) when no device comes back.
        /// </summary>
        private void WritePairUnpair() {
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            var basicWriteMemoryInputModel = GetBasicWriteMemoryInputModel();
            var result = connectionService.WritePairUnpairSmart(basicWriteMemoryInputModel, ControlMode);
            if (ControlMode == SnapL_ControlPanelMode.PairSmart) {
                var newPairedDevice = _smartDeviceService.CreateSmartDeviceFromSections(result.PacketData);
                ChangedDeviceId = newPairedDevice.SerialNumber;
            } else {
                ChangedDeviceId = result.ReturnedDevices.FirstOrDefault()?.SerialNumber ?? ChangedDeviceId;
            }
            NewSmartDevices = result.ReturnedDevices;
            // Checked after the result is stored, so a prompt dismissed during the call surfaces
            // as OperationCanceledException even though the service returned.
            TokenSource.Token.ThrowIfCancellationRequested();
        }

        private void WriteRemoveDevices() {
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            var basicWriteMemoryInputModel = GetBasicWriteMemoryInputModel();
            var index = connectionService.RemoveDevices(basicWriteMemoryInputModel, DevicesToRemove, SnapL_DeviceType.DEVICE_h);
            // The as-cast yields null when the returned value is not an ICollection<SmartDevice>.
            NewSmartDevices = index as ICollection<SmartDevice>;
            TokenSource.Token.ThrowIfCancellationRequested();
        }

        private void WriteRefreshDevices() {
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            var basicWriteMemoryInputModel = GetBasicWriteMemoryInputModel();
            // The refreshed list replaces NewSmartDevices directly; the cancellation check follows
            // for the same reason as in the other write methods.
            var result = connectionService.RefreshSmartDevices(basicWriteMemoryInputModel);
            NewSmartDevices = result;
            TokenSource.Token.ThrowIfCancellationRequested();
        }
    }
}
