/*
 * Runs the dialog where the user picks which parts of an edited configuration to write to the
 * connected device: users, detectors, system settings, smart home and date/time. It then drives
 * the write behind a shared progress dialog. ViewAppearing pre-checks items by comparing the
 * device-side context with the edited one, and the check states set CanWrite and which connection
 * steps run. StartWriteConfigurationCommand and StartWriteSmartDeviceCommand run TryWriteCommand
 * on a background task and offer retry or close. The configuration flow also restores the
 * backed-up device context on failure. GetBasicWriteMemoryInputModel builds the model handed to
 * the connection service, with callbacks that ask the user for codes, passwords and firmware
 * confirmation on the main thread and collect warnings.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public partial class WriteConfigurationDialogViewModel : BaseDialogViewModel, IContextChecker
    {
        #region Fields

        /// <summary>
        /// Grupa opcji Ogólne
        /// </summary>
        private IList<ListItemModel> _generalOptionsGroup;

        /// <summary>
        /// Kod serwisowy/instalatorski lub kod dostępowy urządzenia
        /// </summary>
        private readonly PasswordTextListItemModel _serviceOrInstallerCode;

        /// <summary>
        /// Grupa opcji „Wykonaj zapis”
        /// </summary>
        private readonly HeaderListItemModel _writeSettingsGroup;

        /// <summary>
        /// Zapisz czas
        /// </summary>
        private readonly CheckableListItemModel _isTimeWritten;

        /// <summary>
        /// Zapisz użytkowników
        /// </summary>
        private CheckableListItemModel _isUsersWritten;

        /// <summary>
        /// Zapisz detektory
        /// </summary>
        private readonly CheckableListItemModel _isDevicesWritten;

        /// <summary>
        /// Zapisz konfigurację
        /// </summary>
        private readonly CheckableListItemModel _isConfigWritten;

        /// <summary>
        /// Zapisz smart home
        /// </summary>
        private CheckableListItemModel _isSmartHomeWritten;

        /// <summary>
        ///  Jakakolwiek wartość do zapisu jest ustawiona
        /// </summary>
        private bool _canWrite;

        /// <summary>
        /// Czasu zapisu
        /// </summary>
        private DateTime? _time;

        /// <summary>
        /// Data zapisu
        /// </summary>
        private DateTime _date;

        /// <summary>
        /// Backing field for DateTimeShown, which the time checkbox handler in AddActions sets to
        /// the checkbox state.
        /// </summary>
        private bool _dateTimeShown;

        /// <summary>
        /// Holds two contexts. DeviceContext is the device-side baseline, which WriteConfiguration
        /// replaces before a write. CurrentContext supplies the edited values and the device's
        /// support flags.
        /// </summary>
        private readonly IDataContext _context;

        private readonly IAppConfigurationService _appConfigurationService;

        private readonly IConfigurationService _configurationService;

        private readonly ISerialPortChecker _serialPortChecker;

        private readonly IDeviceService _deviceService;

        /// <summary>
        /// Same interface type as _appConfigurationService; in this code it is only read in
        /// ViewAppearing to get the connection type.
        /// </summary>
        private readonly IAppConfigurationService _appConfiguration;

        private readonly IFirmwareService _firmwareService;

        private readonly ISnapService _snapService;

        /// <summary>
        /// Resolved again from the IoC container at the start of each write flow, so every attempt
        /// works with a freshly resolved service.
        /// </summary>
        private IConnectionService _connectionService;

        /// <summary>
        /// Shared by both write flows and reused across retries. Its ShowRetry flag decides whether
        /// it must be navigated to again, and its TokenSource cancels the running write.
        /// </summary>
        private ProgressDialogViewModel _progressDialog;

        /// <summary>
        /// Numer seryjny urządzenia
        /// </summary>
        private uint _serialNumber;

        /// <summary>
        /// Kod pobrany z kontrolki
        /// </summary>
        private bool _codeGotFromControl;

        /// <summary>
        /// Wystąpiró błąd kodu
        /// </summary>
        private bool _codeError;

        /// <summary>
        /// Urządzenie czasowo zablokowane
        /// </summary>
        private bool _deviceTemporarilyBlocked;

        /// <summary>
        /// Pierwsza próba połączenia osm
        /// </summary>
        private bool _isFirstTryOsmPassword;

        /// <summary>
        /// Czy pierwsza próba nawiązania połączania
        /// </summary>
        private bool _isFirstTry;

        /// <summary>
        /// Czy została przechwycona anulacja metody
        /// </summary>
        private bool _caughtCancellation;

        /// <summary>
        /// Model zapisu aktualnego modelu
        /// </summary>
        private WriteMemoryInputModel _currentWriteModel;

        /// <summary>
        /// Zapisywana konfiguracja
        /// </summary>
        private bool _isWritingConfiguration;

        /// <summary>
        /// Ostrzeżenia zgłoszone podczas zapisu
        /// </summary>
        private ICollection<string> _warrnings;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets grupa opcji ogólne
        /// </summary>
        public IList<ListItemModel> GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        /// <summary>
        /// Gets or sets jakakolwiek wartość do zapisu jest ustawiona
        /// </summary>
        public bool CanWrite
        {
            get => _canWrite;
            set => SetProperty(ref _canWrite, value);
        }

        /// <summary>
        /// Gets or sets czasu zapisu
        /// </summary>
        public DateTime? Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        /// <summary>
        /// Gets or sets data zapisu
        /// </summary>
        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value);
        }

        /// <summary>
        /// Bound to the visibility of the date and time pickers; only the time checkbox handler
        /// changes it.
        /// </summary>
        public bool DateTimeShown
        {
            get => _dateTimeShown;
            set => SetProperty(ref _dateTimeShown, value);
        }

        /// <summary>
        /// Gets tytuł okna
        /// </summary>
        public override string Title => Resource.WriteConfiguration;

        /// <summary>
        /// Gets czy należy odczytać konfigurację
        /// </summary>
        private bool ShouldReadConfiguration =>
            _isTimeWritten.Checked       // zapis czasu
            && !_isConfigWritten.Checked // brak zapisu konfiguracji
            && !_isUsersWritten.Checked  // brak zapisu użytkowników
            && !_isDevicesWritten.Checked; // brak zapisu urządzeń

        /// <summary>
        /// Gets czy zapis tylko czasu
        /// </summary>
        private bool IsOnlyTimeUpdate =>
            _isTimeWritten.Checked       // zapis czasu
            && !_isConfigWritten.Checked // brak zapisu konfiguracji
            && !_isUsersWritten.Checked  // brak zapisu użytkowników
            && !_isDevicesWritten.Checked  // brak zapisu urządzeń
            && !_isSmartHomeWritten.Checked; // brak zapisu smart home

        /// <summary>
        /// Sections passed unchanged to WriteSmartDeviceData by WriteSmartDevice; they must be set
        /// before the smart device write starts.
        /// </summary>
        public ICollection<SectionValue> SmartDeviceSections { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Refreshes the dialog each time it appears: resets date and time to now, takes the serial
        /// number and stored code, then derives each checkbox's checked, visible and valid state
        /// from support flags and the change comparison.
        /// </summary>
        public override void ViewAppearing()
        {
            Date = DateTime.Now;
            Time = DateTime.Now;
            // The serial number is replaced when none is stored yet or the context has one.
            // Example: stored 0 and context null gives 0; stored 1234 and context null keeps 1234;
            // context 5678 always wins.
            if (_serialNumber == 0 || _context.CurrentContext.SerialNumber != null)
            {
                _serialNumber = _context.CurrentContext.SerialNumber.GetValueOrDefault();
            }

            var isOsmServerConnection = _appConfiguration.GetConnectionType() == ConnectionType.OsmServer;
            // Sets the users item text and visibility first; its visibility is overwritten below
            // once user support is also taken into account.
            InitIsUserWrittenListItem(isOsmServerConnection);
            var code = _appConfigurationService.GetServiceOrInstallerCode(_serialNumber);
            // A serial number with no stored code shows an empty field rather than null.
            _serviceOrInstallerCode.Value = code ?? string.Empty;
            _serviceOrInstallerCode.Text = isOsmServerConnection ? Resource.DeviceAccessCode : Resource.ServiceOrInstallerCode;

            var isUsersSupported = _context.CurrentContext.Properties.Support.Users;
            var isDevicesSeparatelySupported = _context.CurrentContext.Properties.Support.DevicesWithZonesSeparate;
            var isSmartHomeSupported = _context.CurrentContext.Properties.Support.SmartHomeConfiguration;
            // The comparison between the device-side and edited contexts decides which groups
            // start checked, so only changed parts are offered for writing by default.
            WhatWasChangedModel whatWasChangedModel = _configurationService.GetWhatWasChanged(_context.DeviceContext, _context.CurrentContext);

            // Users, smart home and detectors are pre-checked only when the device supports them
            // and they changed. Under an OSM server connection, users and smart home are also
            // hidden.
            _isUsersWritten.Checked = isUsersSupported && whatWasChangedModel.UsersGroup;
            _isUsersWritten.IsVisible = isUsersSupported && !isOsmServerConnection;
            _isSmartHomeWritten.Checked = isSmartHomeSupported && whatWasChangedModel.SmartDevices;
            _isSmartHomeWritten.IsVisible = isSmartHomeSupported && !isOsmServerConnection;
            _isDevicesWritten.Checked = isDevicesSeparatelySupported && whatWasChangedModel.DetectorsGroup;
            _isDevicesWritten.IsVisible = isDevicesSeparatelySupported;
            // The system configuration item depends only on the change comparison; there is no
            // support flag for it and its visibility is not touched here.
            _isConfigWritten.Checked = whatWasChangedModel.SystemConfiguration;

            // Time is always pre-checked here, whatever the change comparison found; smart home
            // keeps its support and change checks above.
            _isTimeWritten.Checked = true;
            // A pre-checked item starts invalid, so it is marked until the user touches it. The
            // handlers in AddActions set IsValid to true for users, detectors and configuration on
            // any toggle.
            _isUsersWritten.IsValid = !_isUsersWritten.Checked;
            _isDevicesWritten.IsValid = !_isDevicesWritten.Checked;
            _isConfigWritten.IsValid = !_isConfigWritten.Checked;
            _isSmartHomeWritten.IsValid = !_isSmartHomeWritten.Checked;
        }

        /// <summary>
        /// Builds the users item label from supported features joined with ", ". Example: with
        /// Users and AvaKey supported, it becomes the Users text, a comma, then the SmartTagMarkers
        /// text. Under an OSM server connection, a fixed label is used instead.
        /// </summary>
        private void InitIsUserWrittenListItem(bool isOsmServerConnection)
        {
            var supported = _context.CurrentContext.Properties.Support;
            var descriptionList = new List<string>();
            if (supported.Users)
            {
                descriptionList.Add(Resource.Users);
            }

            if (supported.RemoteController)
            {
                descriptionList.Add(Resource.RemoteControllers2);
            }

            if (supported.AvaKey)
            {
                descriptionList.Add(Resource.SmartTagMarkers);
            }

            // With no supported feature the joined label is an empty string.
            _isUsersWritten.Text = isOsmServerConnection ? Resource.RemotesSmarts : string.Join(", ", descriptionList);
            _isUsersWritten.IsVisible = !isOsmServerConnection;
        }

        /// <summary>
        /// The list order here is the order the write options are displayed. The code field comes
        /// before the write group in the general options.
        /// </summary>
        private void InitializeGroups()
        {
            _writeSettingsGroup.Items = new List<ListItemModel>
            {
                _isUsersWritten,
                _isDevicesWritten,
                _isConfigWritten,
                _isSmartHomeWritten,
                _isTimeWritten
            };
            GeneralOptionsGroup = new List<ListItemModel>
            {
                _serviceOrInstallerCode,
                _writeSettingsGroup,
            };
        }

        /// <summary>
        /// Handlers for users, detectors and configuration mark the item valid and recompute
        /// CanWrite. The time handler also shows or hides the pickers and resets them to the
        /// current moment.
        /// </summary>
        private void AddActions()
        {
            _isUsersWritten.ChangeStateAction += () =>
            {
                _isUsersWritten.IsValid = true;
                UpdateCanWrite();
            };
            _isDevicesWritten.ChangeStateAction += () =>
            {
                _isDevicesWritten.IsValid = true;
                UpdateCanWrite();
            };
            _isConfigWritten.ChangeStateAction += () =>
            {
                _isConfigWritten.IsValid = true;
                UpdateCanWrite();
            };
            _isTimeWritten.ChangeStateAction += () =>
            {
                DateTimeShown = _isTimeWritten.Checked;
                Date = DateTime.Now;
                Time = DateTime.Now;
                UpdateCanWrite();
            };
        }

        /// <summary>
        /// CanWrite is true when at least one of the five items is checked. The non-short-circuit |
        /// gives the same result as || here.
        /// </summary>
        private void UpdateCanWrite()
        {
            CanWrite = _isUsersWritten.Checked |
                       _isDevicesWritten.Checked |
                       _isConfigWritten.Checked |
                       _isTimeWritten.Checked |
                       _isSmartHomeWritten.Checked;
        }

        /// <summary>
        /// Entry point for the configuration write, also installed as the retry action. On success
        /// it unchecks users, detectors, time and smart home, and leaves the configuration item as
        /// it is.
        /// </summary>
        public async void WriteCommand()
        {
            _caughtCancellation = false;
            if (await StartWriteConfigurationCommand())
            {
                _isUsersWritten.Checked = false;
                _isDevicesWritten.Checked = false;
                _isTimeWritten.Checked = false;
                _isSmartHomeWritten.Checked = false;
            }
        }

        /// <summary>
        /// Retry action for the smart device flow; it discards the boolean result.
        /// </summary>
        public async void WriteSmartDeviceCommand()
        {
            await StartWriteSmartDeviceCommand();
        }

        /// <summary>
        /// Writes a single smart device using the steps the connection service returns for
        /// WriteSingleSmart. Unlike the configuration flow, it keeps no backup of the device
        /// context.
        /// </summary>
        public async Task<bool> StartWriteSmartDeviceCommand()
        {
            _caughtCancellation = false;

            // A busy configuration port stops the flow before any dialog opens. State false shows
            // the info dialog as an error without a connection button.
            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resource.DeviceIsOccupied, false, false);
                return false;
            }

            // Reset so the first password or OSM prompt of this attempt is shown as a first try.
            _isFirstTry = true;
            _isFirstTryOsmPassword = true;
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();

            _progressDialog.Title = Resource.WriteDevice;
            ConnectionSteps connectionSteps = _connectionService.GetConnectionSteps(ConnectionTaskType.WriteSingleSmart, null);
            _progressDialog.Steps = connectionSteps.ToProgressSteps();
            _progressDialog.Steps.First().IsCurrent = true;

            // On a retry the progress dialog is still open with ShowRetry set, so it is not
            // navigated to a second time.
            if (!_progressDialog.ShowRetry)
            {
                await _navigationService.Navigate(_progressDialog);
            }

            _progressDialog.ShowRetry = false;
            // A new token source per attempt, because the previous one may already be cancelled.
            _progressDialog.TokenSource = new CancellationTokenSource();
            var token = _progressDialog.TokenSource.Token;
            _progressDialog.Reset();

            var result = false;
            try
            {
                // The token is also passed to ContinueWith. If it is cancelled, for example when a
                // password dialog is dismissed, the continuation task is cancelled, the await
                // throws TaskCanceledException and the catch block runs.
                await Task.Run(async () => result = await TryWriteCommand(_progressDialog, ConnectionTaskType.WriteSingleSmart), token)
                .ContinueWith(async t =>
                {
                    // Success or cancellation closes both dialogs. Otherwise the current step is
                    // flagged as failed and retry re-enters through WriteSmartDeviceCommand.
                    if (token.IsCancellationRequested || result)
                    {
                        _progressDialog.ShowRetry = false;
                        await _progressDialog.CloseCommand();
                        await CloseCommand();
                    }
                    else
                    {
                        // First throws if no step is marked current; the first step is flagged
                        // current before the write starts.
                        _progressDialog.Steps.First(s => s.IsCurrent).IsFailed = true;
                        _progressDialog.ShowRetry = true;
                        _progressDialog.RetryAction = WriteSmartDeviceCommand;
                    }
                }, token);
            }
            catch (TaskCanceledException)
            {
                _caughtCancellation = true;
                _progressDialog.ShowRetry = false;
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.OperationWasCancelled)));
                await _progressDialog.CloseCommand();
                result = false;
            }
            finally
            {
                // Runs on success, failure and cancellation; it only ends the connection for
                // MiniProg and is not awaited.
                CloseConnection();
            }

            // Warnings collected through AddWarrnings during this attempt are reported here.
            ShowWarrningDialog();
            return result;
        }

        /// <summary>
        /// Try to write commands
        /// </summary>
        public async Task<bool> StartWriteConfigurationCommand()
        {
            // Clearing this flag marks a new attempt; only the catch block below sets it again.
            _caughtCancellation = false;

            if (_serialPortChecker.IsConfigurationPortInUse)
            {
                await ShowInfoDialog(Resource.DeviceIsOccupied, false, false);
                return false;
            }

            _isFirstTry = true;
            _isFirstTryOsmPassword = true;
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();

            // Connection steps are trimmed to match the checked items. Example: only time checked
            // makes ShouldReadConfiguration true, so writing and reading configuration, users,
            // detectors and smart home steps are removed and the date-time step remains.
            var connectionSteps = _connectionService.GetConnectionSteps(ConnectionTaskType.WriteConfig, _context.CurrentContext);
            // The reading step is pointless when the service does not re-read configuration after
            // writing.
            if (!_configurationService.ConfigurationReRead)
            {
                connectionSteps.Remove(ConnectionStep.ReadingConfiguration);
            }

            // When all three main groups are written, no read-back step is kept either.
            if (_isConfigWritten.Checked && _isUsersWritten.Checked && _isDevicesWritten.Checked)
            {
                connectionSteps.Remove(ConnectionStep.ReadingConfiguration);
            }

            if (!_isTimeWritten.Checked)
            {
                connectionSteps.Remove(ConnectionStep.WritingDateTime);
            }

            if (!_isUsersWritten.Checked)
            {
                connectionSteps.Remove(ConnectionStep.WritingUserRelated);
            }

            if (!_isDevicesWritten.Checked)
            {
                connectionSteps.Remove(ConnectionStep.WritingDevices);
            }

            if (!_isSmartHomeWritten.Checked)
            {
                connectionSteps.Remove(ConnectionStep.WritingSmartHomeConfiguration);
            }

            // Time is written without configuration, users or detectors, so neither configuration
            // step applies; smart home may still be checked.
            if (ShouldReadConfiguration)
            {
                connectionSteps.Remove(ConnectionStep.WritingConfiguration);
                connectionSteps.Remove(ConnectionStep.ReadingConfiguration);
            }

            _progressDialog.Steps = connectionSteps.ToProgressSteps();
            _progressDialog.Steps.First().IsCurrent = true;

            if (!_progressDialog.ShowRetry)
            {
                await _navigationService.Navigate(_progressDialog);
            }

            _progressDialog.ShowRetry = false;
            _progressDialog.TokenSource = new CancellationTokenSource();
            var token = _progressDialog.TokenSource.Token;
            _progressDialog.Reset();

            // copy device data and restore in case of failed write memory
            var backupDeviceContext = _deviceService.GetDeviceClone(_context.DeviceContext);
            // Stays false unless TryWriteCommand completes with true; a cancellation or an
            // unsuccessful write leaves it false.
            var result = false;
            try
            {
                // Same cancellation pattern as the smart flow: a cancelled token cancels the
                // continuation and the await throws TaskCanceledException.
                await Task.Run(async () => result = await TryWriteCommand(_progressDialog, ConnectionTaskType.WriteConfig), token)
                .ContinueWith(async t =>
                {
                    if (token.IsCancellationRequested || result)
                    {
                        _progressDialog.ShowRetry = false;
                        await _progressDialog.CloseCommand();
                        await CloseCommand();
                    }
                    else
                    {
                        _progressDialog.Steps.First(s => s.IsCurrent).IsFailed = true;
                        _progressDialog.ShowRetry = true;
                        // Retry goes through WriteCommand, which also clears the checkboxes when
                        // the retried write succeeds.
                        _progressDialog.RetryAction = WriteCommand;
                    }

                    if (result)
                    {
                        // Compares the device-side context with the device held by the model that
                        // was written. A true result gives the success snack bar and false gives
                        // the extension modules warning.
                        var requiredModuleNotSupported = _deviceService.CheckConfigRequiredModules(_context.DeviceContext, _currentWriteModel.Device);
                        _messenger.Publish(new SnackBarMessage(this, requiredModuleNotSupported ?
                            SnackBarMessageFactory.CorrectMessage(Resource.ConfigurationWasWriteSuccessfully) :
                            SnackBarMessageFactory.WarringMessage(Resource.ConfigurationUsesExtensionModulesNotPresent)));

                        // Other parts of the app are notified that a configuration was written.
                        _messenger.Publish(new ConfigurationWrittenMessage(this));
                        await CloseCommand();
                    }
                }, token);
            }
            catch (TaskCanceledException)
            {
                _caughtCancellation = true;
                _progressDialog.ShowRetry = false;
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.OperationWasCancelled)));
                await _progressDialog.CloseCommand();
                result = false;
            }
            finally
            {
                CloseConnection();
            }

            // Any failure or cancellation puts back the device context cloned before the write,
            // undoing the replacement made in WriteConfiguration.
            if (!result)
            {
                _context.DeviceContext = backupDeviceContext;
            }

            ShowWarrningDialog();
            return result;
        }

        /// <summary>
        /// Warnings are reported again when the view goes away, in addition to after each write
        /// attempt.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            ShowWarrningDialog();
        }

        /// <summary>
        /// Shows nothing when the list is null or empty. Example: warnings A and B become "• A", a
        /// CRLF line break, then "• B". The list is not cleared here.
        /// </summary>
        private void ShowWarrningDialog()
        {
            if (_warrnings != null && _warrnings.Count > 0)
            {
                string warningMessage = string.Join("\r\n", _warrnings.Select(w => "• " + w));
                _messenger.Publish(new ShowDialogInMainViewMessage(this, Resource.UnsuccessfulAttemptToSaveElements, warningMessage, true));
            }
        }

        /// <summary>
        /// Wyświetl dialog z informacją o błędzie
        /// </summary>
        /// <param name="errorMessage">Tekst błędu</param>
        private void DisplayErrorMessage(string errorMessage)
        {
            // When the connection service reported through IsWritingConfiguration that writing is
            // under way, the message warns that the device may now misbehave.
            errorMessage = _isWritingConfiguration ? errorMessage + ". " + Resource.AttentionTheDeviceMayWorkIncorrectly : errorMessage;
            _progressDialog.DisplayErrorInfo(errorMessage, true);
        }

        /// <summary>
        /// Maps the three-state flag: false shows an error, null an alert and true a success
        /// dialog. The default is false.
        /// </summary>
        private async Task ShowInfoDialog(string message, bool? state = false, bool displayConnection = true)
        {
            var startDialog = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            startDialog.Title = _progressDialog.Title;
            startDialog.InfoMessage = message;
            startDialog.IsError = state != null && state == false;
            startDialog.IsAlert = state == null;
            startDialog.IsOk = state != null && state == true;
            startDialog.DisplayConnectionButton = displayConnection;
            await _navigationService.Navigate(startDialog);
        }

        /// <summary>
        /// Snapshots the checkbox states when called. The callbacks capture this view model, so
        /// prompts, step updates and warnings reach its fields whenever the connection service
        /// invokes them. The write token comes from the progress dialog, while tokenSource cancels
        /// the prompt dialogs.
        /// </summary>
        private WriteMemoryInputModel GetBasicWriteMemoryInputModel(ProgressDialogViewModel viewModel, CancellationTokenSource tokenSource)
        {
            var writeModel = new WriteMemoryInputModel
            {
                Token = viewModel.TokenSource.Token,
                IsFirstTryConnection = _isFirstTry,
                Device = _context.DeviceContext,
                WriteDateTime = _isTimeWritten.Checked,
                WriteConfig = _isConfigWritten.Checked,
                WriteDevices = _isDevicesWritten.Checked,
                WriteSmartHomeConfiguration = _isSmartHomeWritten.Checked,
                WriteUserRelated = _isUsersWritten.Checked,
                ConnectionFeedback = new ConnectionFeedbackModel
                {
                    IsWritingConfiguration = e => _isWritingConfiguration = e,
                    UpdateStepNumber = e => viewModel.CurrentStep = e,
                    ChangeProgressValue = e => viewModel.Progress = e,
                    ReceivedMessageFromDevice = () => { },
                    GetSnapCode = async serialNumber =>
                    {
                        // On the first code request only, a code typed in the control is stored
                        // for that serial number if it is valid code text; later requests skip
                        // this.
                        if (!_codeGotFromControl)
                        {
                            if (Functions.IsCodeText(_serviceOrInstallerCode.Value))
                            {
                                _appConfigurationService.SetServiceOrInstallerCode(serialNumber, _serviceOrInstallerCode.Value);
                            }

                            _codeGotFromControl = true;
                        }

                        _serialNumber = serialNumber;
                        // When a code error is flagged, the stored code is ignored so the user is
                        // prompted again.
                        string code = _codeError ? null : _appConfigurationService.GetServiceOrInstallerCode(serialNumber);
                        if (code == null)
                        {
                            // The prompt runs on the main thread. If the user dismisses it or
                            // enters no code, the whole write is cancelled through the progress
                            // token, and null is returned.
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                            {
                                var dialogData = new PasswordDialogParams
                                {
                                    SerialNumber = serialNumber.ToString(),
                                    IsFirstTry = _isFirstTry,
                                    DialogType = _deviceTemporarilyBlocked ? PasswordDialogType.DeviceTemporarilyBlocked : PasswordDialogType.ServiceCode
                                };
                                var passwordDialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                                PasswordDialogParams result = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(passwordDialog, dialogData, cancellationToken: tokenSource.Token);
                                if (result == null || result.DeviceCode == null)
                                {
                                    viewModel.TokenSource.Cancel();
                                }
                                else
                                {
                                    code = result.DeviceCode;
                                }

                                // Later prompts in the same attempt show as repeat attempts, for
                                // example after a wrong code.
                                _isFirstTry = false;
                            }, true);
                        }

                        // Both flags are cleared after every request, so an error flag affects
                        // only the next prompt.
                        _codeError = false;
                        _deviceTemporarilyBlocked = false;

                        return code;
                    },
                    GetOsmData = async ex =>
                    {
                        // Maps the exception type to an explanation shown in the dialog. Null or
                        // other exception types leave it empty.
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

                        // Stays null when the user dismisses the dialog, and the write is then
                        // cancelled.
                        OsmDataModel result = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var dialogData = new PasswordDialogParams
                            {
                                DialogType = PasswordDialogType.OsmData,
                                IsFirstTry = _isFirstTry,
                                SerialNumber = _appConfigurationService.GetOsmSerial(),
                                DeviceCode = _appConfigurationService.GetOsmDeviceCode(),
                                DeviceType = _appConfigurationService.GetOsmDeviceType()
                            };

                            var passwordDialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            passwordDialog.ExtraInfo = extraInfo;
                            var returnedParams = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(passwordDialog, dialogData, cancellationToken: tokenSource.Token);
                            if (returnedParams == null)
                            {
                                viewModel.TokenSource.Cancel();
                            }
                            else
                            {
                                result = new OsmDataModel
                                {
                                    DeviceCode = returnedParams.DeviceCode,
                                    SerialNumber = returnedParams.SerialNumber,
                                };
                            }

                            _isFirstTry = false;
                        }, true);

                        return result;
                    },
                    GetOsmPassword = async () =>
                    {
                        // The dialog is prefilled with the stored OSM password. Dismissing it
                        // cancels the write and returns null.
                        string result = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var dialogData = new PasswordDialogParams()
                            {
                                DialogType = PasswordDialogType.OsmPassword,
                                IsFirstTry = _isFirstTryOsmPassword,
                                Password = _appConfigurationService.GetOsmPassword()
                            };
                            var passwordDialog = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            PasswordDialogParams returnedParams = await _navigationService.Navigate<PasswordDialogParams, PasswordDialogParams>(passwordDialog, dialogData, cancellationToken: tokenSource.Token);
                            if (returnedParams == null)
                            {
                                viewModel.TokenSource.Cancel();
                            }
                            else
                            {
                                result = returnedParams.Password;
                            }

                            // After the first prompt, later password prompts are shown as retries.
                            _isFirstTryOsmPassword = false;
                        }, true);

                        return result;
                    },
                    CheckFirmwareVersion = async (deviceFirmwareHex, connectedDevice) =>
                    {
                        // Returns true when the device firmware meets the minimum recommended
                        // version, or when the user confirms with Ok in the incompatibility
                        // dialog. Otherwise it returns false.
                        bool continueOperation = false;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            if (_firmwareService.NotCompatible(deviceFirmwareHex, connectedDevice.Properties.MinimumRecommendedFirmwareVersion))
                            {
                                // Dialog data in order: device type description, the device
                                // firmware converted from hex and formatted, and the minimum
                                // recommended version.
                                var data = new[]
                                {
                                        connectedDevice.Type.EnumDescriptionToString(), _firmwareService.ToString(deviceFirmwareHex.HexToUInt()),
                                        connectedDevice.Properties.MinimumRecommendedFirmwareVersion
                                    };
                                var firmwareWarningDialog = DialogAssistant.AskUser(DialogType.FirmwareIncompatibleConfiguration, data);
                                var userResult = await _navigationService.Navigate<DialogResult>(firmwareWarningDialog);
                                if (userResult == DialogResult.Ok)
                                {
                                    continueOperation = true;
                                }
                            }
                            else
                            {
                                continueOperation = true;
                            }
                        }, true);

                        return continueOperation;
                    },
                    AddWarrnings = (warrnings) =>
                    {
                        // A null list is ignored. Items are appended to _warrnings, which must
                        // already exist when the service calls this.
                        if (warrnings == null)
                        {
                            return;
                        }

                        foreach (var w in warrnings)
                        {
                            _warrnings.Add(w);
                        }
                    },
                },
            };
            return writeModel;
        }

        /// <summary>
        /// Zapisz smart urządzenie
        /// </summary>
        /// <param name="viewModel">Dialog postępu</param>
        /// <param name="token">Token</param>
        private void WriteSmartDevice(ProgressDialogViewModel viewModel, CancellationTokenSource token)
        {
            // Builds the write model and passes it with SmartDeviceSections to the connection
            // service. The token check afterwards turns a cancellation during the write into an
            // OperationCanceledException instead of a normal return.
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _currentWriteModel = GetBasicWriteMemoryInputModel(viewModel, token);
            connectionService.WriteSmartDeviceData(_currentWriteModel, SmartDeviceSections);
            viewModel.TokenSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Zapisz konfigurację
        /// </summary>
        /// <param name="viewModel">Dialog postępu</param>
        /// <param name="token">Token</param>
        private void WriteConfiguration(ProgressDialogViewModel viewModel, CancellationTokenSource token)
        {
            // Date supplies the day and Time supplies hour, minute and second; milliseconds are
            // dropped and the kind is Local. Time.Value throws if Time is null, which
            // ViewAppearing and the time handler prevent by setting it.
            var currentDateTime = new DateTime(Date.Year, Date.Month, Date.Day, Time.Value.Hour, Time.Value.Minute, Time.Value.Second, DateTimeKind.Local);
            // A time-only write leaves DeviceContext untouched. Otherwise DeviceContext becomes a
            // clone of the edited context, and StartWriteConfigurationCommand restores it from its
            // backup if the write fails.
            if (!IsOnlyTimeUpdate)
            {
                //Pracuj na kopii wybranych urządzeni, kod zapisu usunie te niepotrzebne dane
                var device = _deviceService.GetDeviceClone(_context.CurrentContext);

                // When not all three groups are written, the config starts from the device-side
                // config and only checked groups are copied from the edited one. Example: only
                // users checked keeps device settings and detectors but takes the edited users.
                if (!_isConfigWritten.Checked || !_isUsersWritten.Checked || !_isDevicesWritten.Checked)
                {
                    var config = _configurationService.GetConfigClone(_context.DeviceContext.Config);

                    if (_isConfigWritten.Checked)
                    {
                        _snapService.UpdateConfigPart(config, ParamGroup.Settings, _context.CurrentContext.Config);
                    }

                    if (_isUsersWritten.Checked)
                    {
                        _snapService.UpdateConfigPart(config, ParamGroup.Users, _context.CurrentContext.Config);
                    }

                    if (_isDevicesWritten.Checked)
                    {
                        _snapService.UpdateConfigPart(config, ParamGroup.DevicesWithZone, _context.CurrentContext.Config);
                    }
                    device.Config = config;
                }

                _context.DeviceContext = device;
            }

            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _currentWriteModel = GetBasicWriteMemoryInputModel(viewModel, token);

            //odczyt konfiguracji nie jest wykonywany
            _currentWriteModel.ConfigurationReReadSkip = ShouldReadConfiguration || !_configurationService.ConfigurationReRead;

            // Cancellation during the write surfaces as an exception after the service returns, so
            // a cancelled write is never treated as finished.
            connectionService.WriteConfiguration(_currentWriteModel, currentDateTime);
            viewModel.TokenSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Zamyka połączenie bluetooth
        /// </summary>
        private async void CloseConnection()
        {
            // Only a MiniProg connection is ended explicitly. Any error while ending it is
            // swallowed, so the finally blocks that call this cannot throw from it.
            if (_appConfigurationService.GetConnectionType() == ConnectionType.MiniProg)
            {
                var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
                try
                {
                    await Task.Run(() => connectionService.EndConnection(true));
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion Methods
    }
}
