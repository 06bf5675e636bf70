/*
 * Runs a dialog that listens for a wireless device frame over the configuration connection and
 * collects each newly detected device into a list returned on close. Prepare and Initialize call
 * Reset, which rebuilds the progress steps and the cancellation token. StartListening then runs
 * DetectWirelessDevice on a background task through TryDetectWirelessDevice, which turns its
 * exceptions into error text on the dialog. Retry, and saved connection settings, reset and listen
 * again but keep the collected list. Cancel stops the running read through the shared TokenSource
 * and closes with whatever has been collected.
 */
namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MvvmCross;
    using Application.Core.DataContext;
    using Application.Core.Domain.WirelessDevices;
    using Application.Core.Exceptions;
    using Application.Core.Factories;
    using Application.Core.Interfaces.SerialPort;
    using Application.Core.Models;
    using Application.Core.MvvmApp.Messages;
    using Application.Core.MvvmApp.Models;
    using Application.Core.MvvmApp.ViewModels;
    using Application.Core.Resources;
    using Application.Core.Services;
    using Application.Core.Utils;
    using VALNOTEC.Config.Two.Core.Models.ZonesAndDevices;
    using MvvmCross.Plugin.Messenger;

    /// <summary>
    /// The int dialog parameter is not read; the result is the list of frames accepted during this
    /// dialog session.
    /// </summary>
    public class DetectWirelessDeviceDialogViewModel : BaseDialogViewModel<int, List<KeeloqFrameSBase>>
    {
        private readonly IConnectionService _connectionService;
        private readonly IInputService _inputService;
        private readonly IRemoteControllerService _remoteControllerService;
        private readonly ISmartTagService _smartTagService;
        private readonly IWirelessDeviceService _wirelessDeviceService;
        private readonly IDataContext _context;
        private readonly ISerialPortChecker _serialPortChecker;
        private uint _serialNumber;
        private string _deviceInfo;
        private UniversalValue _currentStep;
        private IList<ProgressStep> _steps;
        private bool _isDetected;
        private bool _isDetecting;
        private bool _isCorrectDeviceType;
        private string _errorText;
        private MvxSubscriptionToken _connectionSettingsToken;
        private bool _displayConnectionButton;
        private bool _isAwaitingCancel;
        private bool _showRetry;

        /// <summary>
        /// Holds the frame from the current attempt only; Reset clears it.
        /// </summary>
        private KeeloqFrameSBase _keelogFrameS;
        /// <summary>
        /// Created once in Initialize and never cleared by Reset, so frames accepted in earlier
        /// attempts stay in it and take part in the duplicate check of later ones.
        /// </summary>
        private List<KeeloqFrameSBase> _detectedDevices;

        public DetectWirelessDeviceDialogViewModel(
            IConnectionService connectionService,
            IInputService inputService,
            IWirelessDeviceService wirelessDeviceService,
            IDataContext context,
            ISerialPortChecker serialPortChecker,
            IRemoteControllerService remoteControllerService,
            ISmartTagService smartTagService
        )
        {
            this._connectionService = connectionService;
            this._inputService = inputService;
            this._wirelessDeviceService = wirelessDeviceService;
            this._context = context;
            this._serialPortChecker = serialPortChecker;
            this._remoteControllerService = remoteControllerService;
            this._smartTagService = smartTagService;

            this.Title = Resource.DetectDevice;
        }

        public uint SerialNumber
        {
            get => this._serialNumber;
            set => this.SetProperty(ref this._serialNumber, value);
        }

        public string DeviceInfo
        {
            get => this._deviceInfo;
            set => this.SetProperty(ref this._deviceInfo, value);
        }

        /// <summary>
        /// Set from the connection feedback callback while a read runs; it marks the matching entry
        /// in _steps and notifies Steps rather than CurrentStep, so bindings redraw the whole step
        /// list.
        /// </summary>
        public UniversalValue CurrentStep
        {
            get => this._currentStep;
            set
            {
                this._currentStep = value;
                ProgressStepExtensions.SetCurrentStep(this._steps, value);
                this.RaisePropertyChanged(() => this.Steps);
            }
        }

        public IList<ProgressStep> Steps
        {
            get => this._steps;
            set => this.SetProperty(ref this._steps, value);
        }

        public bool IsDetected
        {
            get => this._isDetected;
            set => this.SetProperty(ref this._isDetected, value);
        }

        public bool IsDetecting
        {
            get => this._isDetecting;
            set => this.SetProperty(ref this._isDetecting, value);
        }

        public bool IsCorrectDeviceType
        {
            get => this._isCorrectDeviceType;
            set => this.SetProperty(ref this._isCorrectDeviceType, value);
        }

        public string ErrorText
        {
            get => this._errorText;
            set => this.SetProperty(ref this._errorText, value);
        }

        private DateTime LastDataTime { get; set; }

        public bool DisplayConnectionButton
        {
            get => this._displayConnectionButton;
            set => this.SetProperty(ref this._displayConnectionButton, value);
        }

        public bool IsAwaitingCancel
        {
            get => this._isAwaitingCancel;
            set => this.SetProperty(ref this._isAwaitingCancel, value);
        }

        /// <summary>
        /// RetryText depends on IsDetected, so it is refreshed here; DetectWirelessDevice sets
        /// IsDetected before ShowRetry, which makes the button read DetectNextDevice after a
        /// successful read and Retry otherwise.
        /// </summary>
        public bool ShowRetry
        {
            get => this._showRetry;
            set
            {
                this.SetProperty(ref this._showRetry, value);
                this.RaisePropertyChanged(() => this.RetryText);
            }
        }

        /// <summary>
        /// Supplied by the code that opens the dialog and called with the resolved device and true;
        /// if it is left null, the call throws and the general catch in TryDetectWirelessDevice
        /// reports a connection failure.
        /// </summary>
        public Func<WirelessDevice, bool, ValidateDeviceTypeResult> IsCorrectWirelessDeviceType
        {
            get; set;
        }

        public string RetryText => !this.IsDetected ? Resource.Retry : Resource.DetectNextDevice;

        /// <summary>
        /// Steps is null only before the first Reset, so saved settings restart detection only once
        /// the dialog has been prepared.
        /// </summary>
        private void ConnectionSettingsSaved(ConnectionSettingsSavedMessage obj)
        {
            if (this.Steps != null)
            {
                this.RetryCommand();
            }
        }

        /// <summary>
        /// Closes through CloseCommand(result) from CloseDialog and AddCommand do not go through
        /// it; the CloseCommand(result) override below unsubscribes on those paths.
        /// </summary>
        public override Task CloseCommand()
        {
            this._messenger.Unsubscribe<ConnectionSettingsSavedMessage>(this._connectionSettingsToken);
            return base.CloseCommand();
        }

        public override Task CloseCommand(List<KeeloqFrameSBase> result)
        {
            this._messenger.Unsubscribe<ConnectionSettingsSavedMessage>(this._connectionSettingsToken);
            return base.CloseCommand(result);
        }

        /// <summary>
        /// The list must exist before StartListening, because DetectWirelessDevice reads it, and
        /// Reset must run before it so that a fresh TokenSource is there to pass to the background
        /// task.
        /// </summary>
        public override Task Initialize()
        {
            base.Initialize();
            this._connectionSettingsToken =
                this._messenger.SubscribeOnMainThread<ConnectionSettingsSavedMessage>(this.ConnectionSettingsSaved);
            this._detectedDevices = new List<KeeloqFrameSBase>();
            this.Reset();

            return this.StartListening();
        }

        /// <summary>
        /// Returns the dialog to its listening state without touching _detectedDevices. Cancelling
        /// the previous TokenSource makes a read that is still running see cancellation; its
        /// exception is then swallowed by the IsCancellationRequested checks in
        /// TryDetectWirelessDevice. First() needs GetConnectionSteps to return at least one step.
        /// </summary>
        private void Reset()
        {
            this._keelogFrameS = null;
            this.IsDetected = false;
            this.IsCorrectDeviceType = false;
            this.IsAwaitingCancel = false;
            this.Steps = this._connectionService.GetConnectionSteps(ConnectionTaskType.DetectDevice).ToProgressSteps();
            foreach (var step in this.Steps)
            {
                step.IsCurrent = false;
                step.IsDone = false;
                step.IsFailed = false;
            }

            this.Steps.First().IsCurrent = true;
            this.LastDataTime = DateTime.Now;
            this.TokenSource?.Cancel();
            this.TokenSource = new CancellationTokenSource();
            this.ErrorText = string.Empty;
            this.DisplayConnectionButton = false;
            this.IsDetecting = true;
            this.ShowRetry = false;
        }

        private async Task StartListening()
        {
            // When the configuration port is already in use, an info dialog is shown and no listen
            // is started, so the dialog stops detecting and offers Retry.
            if (this._serialPortChecker.IsConfigurationPortInUse)
            {
                this.IsDetecting = false;
                this.ShowRetry = true;
                await this.ShowInfoDialog(Resource.DeviceIsOccupied, false);
                return;
            }

            // The detection body is blocking, so it runs on a thread-pool thread to keep the
            // dialog responsive; the token is the one created by the latest Reset.
            await Task.Run(
                async () => { await this.TryDetectWirelessDevice(this.TokenSource.Token); },
                this.TokenSource.Token
            );
        }

        /// <summary>
        /// Needs exactly one step to be current so that it can be marked failed; Reset makes the
        /// first step current, and CurrentStep moves that mark while the read runs.
        /// </summary>
        private void DisplayErrorInfo(string message, bool displayConnection = true)
        {
            this.ErrorText = message;
            this.DisplayConnectionButton = displayConnection;
            this.IsDetecting = false;
            this.ShowRetry = true;
            this.IsDetected = false;
            this.Steps.First(s => s.IsCurrent).IsFailed = true;
        }

        /// <summary>
        /// Saving in the settings dialog publishes ConnectionSettingsSavedMessage, which this
        /// dialog receives through ConnectionSettingsSaved and answers with a retry.
        /// </summary>
        public async void ShowConnectionSettingsCommand()
        {
            this._messenger.Publish(new DoEventsMessage(this));

            var connectionSettingsViewModel = (BaseDialogViewModel)Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
            await this._navigationService.Navigate(connectionSettingsViewModel);
        }

        /// <summary>
        /// Returns true whenever DetectWirelessDevice returns normally, including when no frame
        /// came back or the device was rejected with ErrorText. Every catch skips the error display
        /// once the token is cancelled, because Reset or CancelCommand caused that and handle the
        /// dialog themselves. The ConnectionException filter also matches a ConnectionException
        /// wrapped as the inner exception.
        /// </summary>
        public async Task<bool> TryDetectWirelessDevice(CancellationToken token)
        {
            var cancelled = false;

            try
            {
                this.DetectWirelessDevice(token);

                return true;
            }
            catch (OperationCanceledException)
            {
                // Raised by ThrowIfCancellationRequested or by the service during the read;
                // handled after the try so that the dialog can be closed asynchronously.
                cancelled = true;
            }
            catch (TimeoutException e)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"Connection lost {e}");
                    this.DisplayErrorInfo(Resource.ConnectionLost);
                }
            }
            catch (Exception e) when (e is ConnectionException ||
                                      e.InnerException is ConnectionException)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"Connection failed {e}");
                    this.DisplayErrorInfo(Resource.ConnectionFailed);
                }
            }
            catch (WirelessDeviceException e)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"Error detecting wireless device {e}");
                    this.DisplayErrorInfo(e.Message);
                }
            }
            catch (MissingFieldException e)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"No more place for device of that type {e}");
                    this.DisplayErrorInfo(e.Message);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"Unauthorized access {e}");
                    this.DisplayErrorInfo(Resource.UnauthorizedAccess);
                }
            }
            catch (NotSupportedDeviceException e)
            {
                if (!token.IsCancellationRequested)
                {
                    this._logger.Error($"Device is not supported {e}");
                    this.DisplayErrorInfo(Resource.DeviceIsNotSupported);
                }
            }
            catch (Exception e)
            {
                // Also silent while IsAwaitingCancel is set, so failures that arise during the
                // cancel delay are not shown.
                if (!token.IsCancellationRequested && !this.IsAwaitingCancel)
                {
                    this._logger.Error($"Connection failed {e}");
                    this.DisplayErrorInfo(Resource.ConnectionFailed);
                }
            }

            // On cancellation the dialog closes with any devices already collected and then shows
            // a snack bar alert.
            if (cancelled)
            {
                await this.CloseDialog();
                this._messenger.Publish(new SnackBarMessage(this,
                    SnackBarMessageFactory.AlertMessage(Resource.OperationWasCancelled)));
            }

            return false;
        }

        private void DetectWirelessDevice(CancellationToken token)
        {
            // UpdateStepNumber lets the connection service advance the progress display as it
            // moves through its steps; ReceivedMessageFromDevice is given an empty body.
            var connectionFeedbackModel = new ConnectionFeedbackModel
            {
                UpdateStepNumber = e =>
                {
                    this.CurrentStep = e;
                },
                ReceivedMessageFromDevice = () => { }
            };

            var connectionInputModel = new ConnectionInputModel
            {
                Token = token,
                ConnectionFeedback = connectionFeedbackModel
            };

            this._keelogFrameS = this._connectionService.GetWirelessDeviceSerialNumber(connectionInputModel);
            // Checked right after the blocking read so that a cancel during it stops before any
            // dialog state is changed.
            token.ThrowIfCancellationRequested();

            // A null frame means nothing was received. The dialog stops detecting without an
            // error and offers Retry.
            if (this._keelogFrameS == null)
            {
                this.IsDetecting = false;
                this.ShowRetry = true;
                return;
            }

            // IsDetected becomes true as soon as a frame arrives, so an unknown, unsupported or
            // duplicate device still shows as detected, with ErrorText explaining why; only
            // IsCorrectDeviceType marks an accepted one.
            this.SerialNumber = this._keelogFrameS.SerialNumber;
            this.IsDetected = true;
            this.IsDetecting = false;
            this.ShowRetry = true;
            var wirelessDevice =
                this._wirelessDeviceService.GetDeviceInstance(this.SerialNumber, this._keelogFrameS.Sync,
                    this._keelogFrameS.ReSync);

            // Not added to _detectedDevices; ShowRetry is already true, so the user can read
            // again.
            if (wirelessDevice == null)
            {
                this.ErrorText = Resource.UnknownDevice;
                return;
            }

            this.DeviceInfo = Resource.Detected + " " + Functions.WirelessDeviceSerialNumberToString(this.SerialNumber) +
                              ": " + wirelessDevice.NameShortcut + " " + wirelessDevice.Name;
            var isCorrectWirelessDeviceType = this.IsCorrectWirelessDeviceType(wirelessDevice, true);

            if (!isCorrectWirelessDeviceType.DeviceIsSupported)
            {
                this.ErrorText = isCorrectWirelessDeviceType.ErrorMessage;
                return;
            }

            // Checks the serial number against this session's frames and against every wireless
            // device already in the data context; for example, reading the same remote twice in
            // one dialog ends here on the second read.
            if (this._detectedDevices.Any(dd => dd.SerialNumber == this._keelogFrameS.SerialNumber) ||
                this._context.ObservableDevice.AllWirelessDevices.Any(wd =>
                    wd.SerialNumber == this._keelogFrameS.SerialNumber))
            {
                this.ErrorText = Resource.WirelessDeviceWithThisSerialNumberAlreadyExists;
                return;
            }

            // Each listed type gets the next free number from its own service; any other type
            // keeps the number given by GetDeviceInstance.
            switch (wirelessDevice.Type)
            {
                case WirelessDeviceType.OpenCollectorDetector:
                case WirelessDeviceType.Detector:
                case WirelessDeviceType.SingleButton:
                case WirelessDeviceType.DoubleButton:
                case WirelessDeviceType.SmartWireless:
                case WirelessDeviceType.RepeaterWithSirenWired:
                    wirelessDevice.Number = (ushort)this._inputService.GetAvailableWirelessLineId();
                    break;
                case WirelessDeviceType.SmartTag:
                    wirelessDevice.Number = (ushort)this._smartTagService.GetFirstIndex();
                    break;
                case WirelessDeviceType.RemoteController:
                    if (wirelessDevice.RadioType == RadioType.Radio868)
                    {
                        wirelessDevice.KeeloqCounter.Sync = 0;
                    }

                    wirelessDevice.Number = this._remoteControllerService.GetFirstIndex();
                    break;
            }

            // Only a device that passed all checks above reaches this point and has its frame
            // added to the result.
            this.IsCorrectDeviceType = true;
            this._detectedDevices.Add(this._keelogFrameS);
        }

        /// <summary>
        /// Maps the tri-state flag to one dialog style: false gives an error, null an alert and
        /// true an OK message.
        /// </summary>
        private async Task ShowInfoDialog(string message, bool? state = false)
        {
            var vm = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            vm.Title = Resource.DetectionOfDevice;
            vm.InfoMessage = message;
            vm.IsError = state.HasValue && !state.Value;
            vm.IsAlert = !state.HasValue;
            vm.IsOk = state.HasValue && state.Value;
            vm.DisplayConnectionButton = true;
            await this._navigationService.Navigate(vm);
        }

        /// <summary>
        /// Runs Reset before Initialize so bindings see built steps; Initialize calls Reset again,
        /// which cancels this first token source before any read has started.
        /// </summary>
        public override void Prepare(int parameter)
        {
            this.Reset();
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing was collected, so the caller can
        /// tell that no device was added.
        /// </summary>
        private async Task CloseDialog()
        {
            if (this._detectedDevices.Count == 0)
            {
                await this.CloseCommand(null);
            }
            else
            {
                await this.CloseCommand(this._detectedDevices);
            }
        }

        /// <summary>
        /// IsAwaitingCancel is set first so the general catch stays silent. When a read is running,
        /// the token is cancelled after a one-second delay and a two-second sleep follows before
        /// closing, giving the read time to notice. Both continuations run whether the delay
        /// completes or is itself cancelled.
        /// </summary>
        public async void CancelCommand()
        {
            this.IsAwaitingCancel = true;
            if (this.IsDetecting)
            {
                await Task.Delay(1000, this.TokenSource.Token).ContinueWith(t => { this.TokenSource?.Cancel(); })
                    .ContinueWith(t => { Thread.Sleep(2000); });
            }

            await this.CloseDialog();
        }

        /// <summary>
        /// Reset cancels any read still running before the new one starts; devices collected
        /// earlier are kept, which is how DetectNextDevice adds more than one device.
        /// </summary>
        public async void RetryCommand()
        {
            this.Reset();
            await this.StartListening();
        }

        /// <summary>
        /// Unlike CloseDialog, this passes the list even when it is empty.
        /// </summary>
        public async void AddCommand()
        {
            await this.CloseCommand(this._detectedDevices);
        }
    }
}
