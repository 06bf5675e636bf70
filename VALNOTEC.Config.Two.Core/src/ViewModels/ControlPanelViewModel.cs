/*
 * Runs the device-state window. It builds the status, devices and log child view models and starts
 * and stops monitoring through IMonitorService. The service's callbacks are forwarded as messenger
 * messages, which the child view models handle. Starting publishes StartListeningMessage and calls
 * the service on a thread-pool task. Stopping or closing publishes StopListeningMessage and stops
 * the service. While connected, a 5 s timer checks for encrypted traffic: more than three data
 * readings with no decoded event makes the user enter a code, which is handed to the service.
 */
using System;
using System.Collections.Generic;
using Application.Core.Services;
using Application.Core.Interfaces.SerialPort;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Application.Core.MvvmApp.ViewModels;
using System.Threading.Tasks;
using MvvmCross;
using Application.Core.Models;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Exceptions;
using Application.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.Base;
using VALNOTEC.Config.Two.Core.Messages;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.Domain.Connection;
using System.Timers;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /**
     * This viewModel is displaying device state (received from monitor).
     */
    public class ControlPanelViewModel : BaseDialogViewModel
    {
        public ControlPanelStatusViewModel StatusViewModel
        {
            get => _statusViewModel;
            set => SetProperty(ref _statusViewModel, value);
        }

        public ControlPanelDevicesViewModel DevicesViewModel
        {
            get => _devicesViewModel;
            set => SetProperty(ref _devicesViewModel, value);
        }

        public IControlPanelLogViewModel LogViewModel
        {
            get => _logViewModel;
            set => SetProperty(ref _logViewModel, value);
        }

        public bool IsConnectionStarted
        {
            get => _isConnectionStarted;
            set => SetProperty(ref _isConnectionStarted, value);
        }

        public string WindowTitle
        {
            get => _windowTitle;
            set => SetProperty(ref _windowTitle, value);
        }

        public override string Title => Resource.DeviceState;

        /// <summary>
        /// Raised by CloseCommand after navigation has closed this view model.
        /// </summary>
        public event Action Closing;

        public IMvxAsyncCommand ShowInitialViewModelsCommand { get; }

        private ControlPanelStatusViewModel _statusViewModel;
        private ControlPanelDevicesViewModel _devicesViewModel;
        private IControlPanelLogViewModel _logViewModel;

        private bool _isConnectionStarted;

        private string _windowTitle;

        private readonly IMonitorService _monitorService;
        private readonly ISerialPortChecker _serialPortChecker;
        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// When true, we are ignoring exceptions in TryStartConnection, after user clicked 'stop' button.
        /// Exceptions can be ignored, because user has stopped connection on his own.
        /// </summary>
        private bool _ignoreNextConnectionException;

        /// <summary>
        /// Indicates how many data readings happened.
        /// </summary>
        private int _receivedDataCounter;

        /// <summary>
        /// Indicates if any events were received.
        /// </summary>
        private bool _receivedAnyEvent;

        /// <summary>
        /// Indicates if firmware code has been already asked.
        /// Is set to true when asking for firmware, because it may take some time and CheckIfMonitorIsEncrypted could be called multiple times.
        /// </summary>
        private bool _isGettingFirmwareUpdateCode;
        /// <summary>
        /// AutoReset is left at its default, so the timer fires every 5 s while enabled. It is
        /// enabled by StartConnectionCommand and disabled by StopConnection.
        /// </summary>
        private readonly Timer _checkIfMonitorIsEncryptedTimer;
        private readonly int CheckMonitorIsEncryptedTimeout = 5000;

        #region initialization

        public ControlPanelViewModel(IMonitorService monitorService, ISerialPortChecker serialPortChecker, IAppConfigurationService appConfigurationService)
        {
            _monitorService = monitorService;
            _serialPortChecker = serialPortChecker;
            _appConfigurationService = appConfigurationService;

            // Each child view model is built by the IoC container. The status view model gets its
            // own messenger subscriptions when it is built.
            StatusViewModel = Mvx.IoCProvider.IoCConstruct<ControlPanelStatusViewModel>();
            LogViewModel = Mvx.IoCProvider.Resolve<IControlPanelLogViewModel>();

            // Errors reported by the log view are shown without the connection button.
            LogViewModel.ActionDisplayError = (msg) => ShowErrorDialog(msg, false);

            DevicesViewModel = Mvx.IoCProvider.IoCConstruct<ControlPanelDevicesViewModel>();

            ShowInitialViewModelsCommand = new MvxAsyncCommand(ShowInitialViewModels);

            WindowTitle = Resource.DeviceState + " - " + Core.Utils.Constants.AppName;
            _checkIfMonitorIsEncryptedTimer = new Timer();
            _checkIfMonitorIsEncryptedTimer.Elapsed += CheckIfMonitorIsEncrypted;
            _checkIfMonitorIsEncryptedTimer.Interval = CheckMonitorIsEncryptedTimeout;
        }

        /// <summary>
        /// Starts monitoring as soon as the window is initialised. The same checks as a manual
        /// start apply.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            StartConnectionCommand();
        }
        #endregion

        #region public methods

        /// <summary>
        /// The checks run in order: an already started connection returns silently, the OSM server
        /// connection type shows an error, and a busy monitoring port shows an error.
        /// IsConnectionStarted is set before the task starts, so a repeated call returns early.
        /// </summary>
        public void StartConnectionCommand()
        {
            if (IsConnectionStarted)
            {
                return;
            }

            if (_appConfigurationService.GetConnectionType() == ConnectionType.OsmServer)
            {
                ShowErrorDialog(Resource.MonitorOsmServerConnectionNotSupported);
                return;
            }

            if (_serialPortChecker.IsMonitoringPortInUse)
            {
                ShowErrorDialog(Resource.DeviceIsOccupied);
                return;
            }

            IsConnectionStarted = true;
            DevicesViewModel.Clear();

            _messenger.Publish(new StartListeningMessage(this));
            // The task is not awaited. TryStartConnection handles and reports its own exceptions.
            Task.Run(() => TryStartConnection());

            // Resetting these makes the encryption check count only this session's readings and
            // events.
            _receivedAnyEvent = false;
            _receivedDataCounter = 0;
            _checkIfMonitorIsEncryptedTimer.Enabled = true;
        }

        #endregion

        private async Task ShowInitialViewModels()
        {
            // All three views are opened at once, and the command finishes when every navigation
            // has completed.
            await Task.WhenAll(new List<Task>
            {
                _navigationService.Navigate(StatusViewModel),
                _navigationService.Navigate(DevicesViewModel),
                _navigationService.Navigate((BaseViewModel)LogViewModel)
            });
        }

        private void TryStartConnection()
        {
            try
            {
                // The three callbacks pass decoded events, log entries and raw data readings back
                // to this view model.
                _monitorService.StartListening(OnEventReceived, OnLogReceived, OnGetData);
            }
            catch (SerialPortException exception)
            {
                _logger.Error($"Cannot start connection on selected port {exception}");
                // The connection is stopped before the dialog opens, so the window already shows
                // the disconnected state.
                StopConnection(false);
                ShowErrorDialog(Resource.PortConnectionFailed);
            }
            catch (NotSupportedDeviceException exception)
            {
                _logger.Error($"Device is not supported {exception}");
                StopConnection(false);
                ShowErrorDialog(Resource.DeviceIsNotSupported, false);
            }
            catch (Exception exception)
            {
                // A general exception is swallowed only after a user stop that left the connection
                // stopped. Clearing the flag means later failures are reported again.
                if (_ignoreNextConnectionException && !IsConnectionStarted)
                {
                    _ignoreNextConnectionException = false;
                    return;
                }

                _logger.Error($"Problem with starting monitoring center {exception}");
                StopConnection(false);
                System.Threading.Thread.Sleep(100);
                ShowErrorDialog(Resource.ProblemWithStaringMonitoringCenter);
            }
        }

        /// <summary>
        /// The flag is set first so that an exception raised when the running listen ends is not
        /// shown as an error.
        /// </summary>
        public void StopConnectionCommand()
        {
            _ignoreNextConnectionException = true;
            StopConnection(false);
        }

        /// <summary>
        /// The steps run in order: hide the notice, mark the connection stopped, stop the
        /// encryption check, tell the children to stop (which halts the status timer), then stop
        /// the service. Every call in this view model passes false, so stop failures are only
        /// logged.
        /// </summary>
        private void StopConnection(bool showErrors)
        {
            StatusViewModel.MessageDifferenceVisibility = false;
            IsConnectionStarted = false;
            _checkIfMonitorIsEncryptedTimer.Enabled = false;
            _messenger.Publish(new StopListeningMessage(this));
            try
            {
                _monitorService.StopListening();
            }
            catch (Exception ex)
            {
                _logger.Error($"Problem with stopping monitoring center {ex}");
                if (showErrors)
                {
                    ShowErrorDialog(Resource.ConnectionFailed);
                }
            }
        }

        /// <summary>
        /// Runs on the main thread. It stops without reporting the expected listen exception,
        /// cancels TokenSource if it is set, closes this view model and then raises Closing.
        /// </summary>
        public override async Task CloseCommand()
        {
            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
            {
                _ignoreNextConnectionException = true;
                StopConnection(false);
                TokenSource?.Cancel();
                await _navigationService.Close(this);
                Closing?.Invoke();
            });
        }

        /// <summary>
        /// The dialog is hosted by this view model. By default it offers the connection button.
        /// </summary>
        private void ShowErrorDialog(string message, bool displayConnection = true)
        {
            var infoDialogViewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            infoDialogViewModel.Title = Resource.DeviceState;
            infoDialogViewModel.InfoMessage = message;
            infoDialogViewModel.IsError = true;
            infoDialogViewModel.DisplayConnectionButton = displayConnection;
            infoDialogViewModel.HostingModel = this;
            _navigationService.Navigate(infoDialogViewModel);
        }

        /// <summary>
        /// ReceivedMonitorEventMessage reaches the status view model's Update. Once any event has
        /// arrived, the encryption check will not prompt again during this session.
        /// </summary>
        private void OnEventReceived(MonitorEventBase monitorEvent)
        {
            _messenger.Publish(new ReceivedMonitorEventMessage(this, monitorEvent));

            _receivedAnyEvent = true;
        }

        private void OnLogReceived(LogEvent logEvent)
        {
            _messenger.Publish(new ReceivedSingleEventMessage(this, logEvent));
        }

        /// <summary>
        /// Counts every data reading, whether or not it decoded into an event.
        /// </summary>
        private void OnGetData()
        {
            _receivedDataCounter++;
        }

        /// <summary>
        /// Runs on the timer thread every 5 s. With 4 readings and no events, the user is prompted.
        /// The flag stops further prompts while the dialog is open. Resetting the counter
        /// afterwards means the next prompt needs more than three new readings.
        /// </summary>
        private async void CheckIfMonitorIsEncrypted(object source, ElapsedEventArgs e)
        {
            if (_receivedDataCounter > 3 && !_receivedAnyEvent && !_isGettingFirmwareUpdateCode)
            {
                _isGettingFirmwareUpdateCode = true;
                _monitorService.DecryptionCode = await GetFirmwareUpdateCode();
                _receivedDataCounter = 0;
                _isGettingFirmwareUpdateCode = false;
            }
        }

        /// <summary>
        /// Opens a firmware-code password dialog. It returns the entered code, or null when the
        /// dialog gives no result.
        /// </summary>
        private async Task<string> GetFirmwareUpdateCode()
        {
            var passwordDialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
            passwordDialog.Prepare(new PasswordDialogParams() { DialogType = PasswordDialogType.FirmwareCode });
            passwordDialog.HostingModel = this;

            var passwordDialogResult = await _navigationService.Navigate<PasswordDialogParams>(passwordDialog);
            return passwordDialogResult?.MonitorDeviceCode;
        }
    }
}
