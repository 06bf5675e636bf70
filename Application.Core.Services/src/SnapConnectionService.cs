/*
 * Drives panel exchanges over the Snap serial protocol. Most public operations open a session
 * through StartConnection, get a code for the panel's serial number from the caller's feedback
 * model, check it with CheckAutorizationType, and then read or write through ISnapService before
 * EndConnection closes the session, usually through TryDoingAction. Reads collect the device type,
 * configuration, wireless devices, users and smart-home sectors into CreateNewDeviceInputData for
 * IDeviceService. Writes branch between a SnapL path, which sends numbered section packets, and a
 * SnapK path, which replaces device lists one kind at a time. Step and progress callbacks sit in
 * instance fields that each public operation assigns before the private helpers read them, so the
 * helpers depend on that order.
 */
using Application.Core.Domain.Snap;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.Resources;
using Application.Core.Tcl;
using Application.Core.Tcl.Domain.Configuration;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Connection;
using Application.Core.Exceptions;
using Application.Core.Domain.MemoryMap;
using Application.Core.Factories;
using Application.Core.Services.ConnectionService;
using Application.Core.Domain.SmartDevices;
using InputFactory = Application.Core.Factories.InputFactory;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;

namespace Application.Core.Services
{
    /// <summary>
    /// The step callbacks, feedback model and progress counters are overwritten by every operation
    /// that starts. They therefore describe only the most recent operation, and helpers read
    /// whatever the last public call stored.
    /// </summary>
    public class SnapConnectionService : IConnectionService
    {
        private readonly ISnapService _snapService;
        private readonly ISerialPortAdapter _serialPortAdapter;
        private readonly IDeviceService _deviceService;
        private readonly IWirelessDeviceService _wirelessDeviceService;
        private readonly IFirmwareService _firmwareService;
        private readonly IBinarySerializeService _binarySerializeService;
        private readonly ITclService _tclService;
        private readonly IAppConfigurationService _appConfiguration;
        private readonly ICrcService _crcService;

        /// <summary>
        /// Step callback taken from the current operation's feedback model. Helpers such as
        /// ReadDevicesSnapK and WriteConfigurationSnapL call it directly, so it must be assigned
        /// before they run.
        /// </summary>
        private Action<UniversalValue> _updateConnectionStep;
        /// <summary>
        /// Assigned only by ReadConfiguration, which passes it the freshly created device template
        /// before any configuration data is read.
        /// </summary>
        private Action<IDevice> _updateDeviceSteps;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Receives the percentages computed in ChangePercentProgress and the final value set by
        /// ReadSmartHomeConfiguration. Public operations assign it, and both of those methods
        /// expect it to be set already.
        /// </summary>
        private ConnectionFeedbackModel _feedbackModel;

        /// <summary>
        /// Running item count for the current phase. Each phase resets it to 0 and sets
        /// snapProgressMax to its item total, and helpers pre-increment it after each item.
        /// snapProgressMax starts at 100 and otherwise keeps whatever value the last phase set.
        /// </summary>
        private double snapProgress = 0;
        private double snapProgressMax = 100;

        /// <summary>
        /// Used only by GetSmartDevices to turn raw section data into SmartDevice objects.
        /// </summary>
        private ISmartDeviceService _smartDeviceService;

        public SnapConnectionService(
            ISnapService snapService,
            IDeviceService deviceService,
            ISerialPortAdapter serialPortAdapter,
            IWirelessDeviceService wirelessDeviceService,
            IAppConfigurationService appConfiguration,
            ICrcService crcService,
            ISmartDeviceService smartDeviceService,
            IFirmwareService firmwareService,
            IBinarySerializeService binarySerializeService,
            ITclService tclService
            )
        {
            _serialPortAdapter = serialPortAdapter;
            _snapService = snapService;
            _deviceService = deviceService;
            _wirelessDeviceService = wirelessDeviceService;
            _appConfiguration = appConfiguration;
            _crcService = crcService;
            _smartDeviceService = smartDeviceService;
            _firmwareService = firmwareService;
            _binarySerializeService = binarySerializeService;
            _tclService = tclService;
        }

        /// <summary>
        /// Returns the device the Snap service currently reports. No connection is opened here, so
        /// the value reflects the last session.
        /// </summary>
        public IDevice GetConnectedDevice()
        {
            return _snapService.GetDevice();
        }

        /// <summary>
        /// Delegates to ConnectionStepsHelper with the channel fixed to Snap. The device argument
        /// may be null.
        /// </summary>
        public ConnectionSteps GetConnectionSteps(ConnectionTaskType taskType, IDevice device = null)
        {
            return ConnectionStepsHelper.GetConnectionSteps(ConnectionStepsHelper.ConnectionChannel.Snap, taskType, device);
        }

        /// <summary>
        /// Connects with the port closed first, then adds the given device as a detector.
        /// TryDoingAction takes its default non-MiniProg branch here, so EndConnection runs in
        /// every case with the diagnostic-mode flag set.
        /// </summary>
        public void RegisterWirelessDevice(ConnectionInputModel inputModel, Domain.WirelessDevices.WirelessDeviceBase wirelessDeviceBase)
        {
            TryDoingAction(() =>
            {
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, true);
                _snapService.AddDetector(wirelessDeviceBase);
            }, true);
        }

        /// <summary>
        /// Waits for a wireless device frame and returns it after it stops listening and closes the
        /// connection. result stays null unless a frame was received before the wait ended.
        /// </summary>
        public Domain.WirelessDevices.KeeloqFrameSBase GetWirelessDeviceSerialNumber(ConnectionInputModel inputModel)
        {
            Domain.WirelessDevices.KeeloqFrameSBase result = null;
            int error = -1;
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            try
            {
                _updateConnectionStep(ConnectionStep.Connecting);
                // Connecting and polling run on a worker task while the caller blocks in
                // Task.WaitAll. ListenWirelessDevice returns null until a frame arrives, so the
                // loop retries once a second and ends only on a frame or an exception.
                Task searchTask = Task.Run(() =>
                {
                    StartConnection(inputModel.Token, inputModel.ConnectionFeedback, true);
                    _snapService.StartListening();
                    _updateConnectionStep(ConnectionStep.DetectingDevice);
                    while (result == null)
                    {
                        Thread.Sleep(1000);
                        result = _snapService.ListenWirelessDevice();
                    }
                }, inputModel.Token);

                // Task.WaitAll reports task failures as an AggregateException. The filters
                // therefore test InnerException and rethrow the inner exception, so callers can
                // catch NotSupportedDeviceException or TimeoutException directly.
                try
                {
                    Task.WaitAll(searchTask);
                }
                catch (Exception ex) when (ex.InnerException is NotSupportedDeviceException)
                {
                    error = -250;
                    throw ex.InnerException;
                }
                catch (Exception ex) when (ex.InnerException is TimeoutException)
                {
                    error = 1000;
                    throw ex.InnerException;
                }
            }
            catch (OperationCanceledException)
            {
                _logger.Error(Resource.OperationWasCancelled);
            }
            finally
            {
                if (inputModel.Token.IsCancellationRequested && error == -1)
                    error = 4000;
                // The model's token is replaced by a default token, which can never be cancelled.
                // The model then no longer carries the cancelled token after this method.
                inputModel.Token = new CancellationToken();
                // StopListening sits in its own try block so that EndConnection in the inner
                // finally still runs when stopping fails.
                try
                {
                    _snapService.StopListening();
                }
                finally
                {
                    CancellationTokenSource cts = new CancellationTokenSource();
                    cts = new CancellationTokenSource();
                    // EndConnection runs on a worker task and is waited for at most 2000 ms. A
                    // close that hangs therefore does not stop this method from returning its
                    // result.
                    Task endConnectionTask = Task.Run(() => EndConnection(), cts.Token);
                    cts.CancelAfter(2250);
                    Task.WaitAll(new Task[] { endConnectionTask }, 2000);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the connected panel before writing to it. Its type must match the model's type,
        /// and when the template device defines a minimum recommended firmware version, the
        /// caller's check must accept the panel's version. The code must then be accepted. The
        /// write follows the SnapL path when the device supports it and the SnapK path otherwise.
        /// </summary>
        public void WriteConfiguration(WriteMemoryInputModel inputModel, DateTime? dateTime = null)
        {
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            // isMiniProg controls two things: whether StartConnection closes the port before
            // opening, and which TryDoingAction branch runs. With MiniProg the port is not closed
            // first, and the session ends with the diagnostic-mode request only after success or
            // cancellation.
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            _feedbackModel = inputModel.ConnectionFeedback;
            _updateConnectionStep(ConnectionStep.Connecting);
            TryDoingAction(() =>
            {
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                // The task from GetCode is read through .Result, so this call blocks until the
                // caller's GetSnapCode delegate answers. Any exception from the delegate arrives
                // wrapped in an AggregateException.
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                var selectedDeviceType = _snapService.GetDeviceType();

                if (selectedDeviceType != inputModel.Device.Type)
                {
                    throw new WrongDeviceTypeException
                    {
                        CorrectType = inputModel.Device.Type,
                        WrongType = selectedDeviceType
                    };
                }

                // A fresh instance of the detected type supplies the Support flags and the
                // firmware minimum. It is not the model being written.
                var selectedDevice = _deviceService.CreateNewDevice(selectedDeviceType);
                var support = selectedDevice.Properties.Support;

                if (!string.IsNullOrEmpty(selectedDevice.Properties.MinimumRecommendedFirmwareVersion))
                {
                    string firmwareVersion = _snapService.GetDeviceInfo(DeviceInfo.FirmwareVersion);

                    // The feedback model decides compatibility. A false answer aborts before the
                    // code is checked or anything is written.
                    if (!inputModel.ConnectionFeedback.CheckFirmwareVersion(firmwareVersion, selectedDevice).Result)
                        throw new FirmwareIncompatibleException();
                }

                // CheckAutorizationType throws for AuthorizationType.None and for
                // DeviceTemporarilyBlocked, so the write below runs only with an accepted code.
                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                if (support.SnapL)
                {
                    WriteConfigurationSnapL(inputModel, support, code, dateTime);
                }
                else
                {
                    WriteConfigurationSnapK(inputModel, selectedDevice, code, dateTime);
                }
            }, !isMiniProg, isMiniProg);
        }

        /// <summary>
        /// Sends one packet and returns the typed reply. A session is opened and authenticated only
        /// when the serial port is closed. An open port is reused as it is, and the connection
        /// stays open afterwards for later packets or an explicit EndConnection.
        /// </summary>
        public T SendAnyPacket<T>(ConnectionInputModel inputModel, T packet) where T: Domain.Snap.SnapPacketBase
        {
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            _feedbackModel = inputModel.ConnectionFeedback;

            if (!_serialPortAdapter.IsOpen)
            {
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);
            }

            return _snapService.SendAndRecievePacket<T>(packet);
        }

        /// <summary>
        /// Reads the whole panel into a new IDevice in this order: device type, code check,
        /// firmware and hardware versions, configuration, extension modules, wireless devices,
        /// users, then smart-home sectors. Returns null when the operation is cancelled, because
        /// result is assigned only at the very end of the action.
        /// </summary>
        public IDevice ReadConfiguration(ReadMemoryInputModel inputModel)
        {
            IDevice result = null;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
                _updateDeviceSteps = inputModel.ConnectionFeedback.UpdateDeviceSteps;
                _feedbackModel = inputModel.ConnectionFeedback;
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);

                DeviceType deviceType = _snapService.GetDeviceType();
                IDevice device = _deviceService.CreateNewDevice(deviceType);
                var support = device.Properties.Support;

                // The step callback receives the template device before any panel data is read.
                _updateDeviceSteps(device);

                uint serialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(serialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, serialNumber);

                uint firmwareVersion = _snapService.GetDeviceInfo(DeviceInfo.FirmwareVersion).HexToUInt();
                uint hardwareVersion = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdBoardVer).HexToUInt();

                _updateConnectionStep(ConnectionStep.ReadingConfiguration);
                var config = ReadConfig(code, deviceType);

                CreateNewDeviceInputData inputData = new CreateNewDeviceInputData
                {
                    DeviceType = deviceType,
                    Config = config,
                    SerialNumber = serialNumber,
                    Firmware = firmwareVersion,
                    Hardware = hardwareVersion,
                    AuthorizationType = autorizationType
                };

                // Modules are queried only when the device supports extension modules; otherwise
                // an empty DeviceModules is used.
                DeviceModules deviceModules = support.ExtensionModules ? _snapService.GetDeviceModules() : new DeviceModules();
                // For SnapK panels this list stays empty, because ReadDevicesSnapK stores their
                // devices straight into inputData.
                ICollection<DeviceSnapL> devicesSnapL = new List<DeviceSnapL>();

                if (support.AnyWirelessDevices)
                {
                    if (support.SnapL)
                    {
                        devicesSnapL = ReadDevicesSnapL(inputModel, support, deviceModules, inputData, code);
                    }
                    else
                    {
                        ReadDevicesSnapK(inputModel, support, inputData, code);
                    }
                }

                // Each phase restarts the shared counter, so the progress bar begins again at
                // every step.
                snapProgress = 0;
                if (support.Users)
                {
                    _updateConnectionStep(ConnectionStep.ReadingUsers);

                    // Panels with UserNewSnapCommands are read one user at a time with the code.
                    // Others return one block, which GetUsers parses.
                    ICollection<Domain.Users.User> users = support.UserNewSnapCommands ? GetUsersNewCommands(code) : GetUsers();
                    inputData.Users = users;
                }

                snapProgress = 0;
                if (support.SmartHomeConfiguration)
                {
                    _updateConnectionStep(ConnectionStep.ReadingSmartHomeConfiguration);
                    // The sector count comes from the template device's Counts, not from the
                    // panel.
                    SmartHomeConfiguration smartHomeConfiguration = ReadSmartHomeConfiguration(device.Counts.SmartHomeSectors);
                    inputData.SmartHomeConfiguration = smartHomeConfiguration;
                }

                // A SnapL read passes the collected section list as a second argument. A SnapK
                // read has already placed its devices in inputData.
                result = support.SnapL ? _deviceService.CreateNewDevice(inputData, devicesSnapL) : _deviceService.CreateNewDevice(inputData);

                if (support.ExtensionModules)
                {
                    // Modules are attached after the device is created, and only when they were
                    // queried above.
                    result.Modules = deviceModules;
                }
            }, !isMiniProg, isMiniProg);
            return result;
        }

        /// <summary>
        /// Checks compatibility and the firmware code, then sends the image, swaps the firmware and
        /// resets the panel, in that order. A failure at any step throws FirmwareUpdateException.
        /// TryDoingAction returns false only when the action was cancelled, and that result is also
        /// turned into FirmwareUpdateException, so a cancelled update reaches the caller as an
        /// exception.
        /// </summary>
        public void UpdateFirmware(FirmwareUpdateInputModel inputModel)
        {
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            bool wasPrepared = TryDoingAction(() =>
            {
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                
                DeviceType deviceType = _snapService.GetDeviceType();

                // When the panel reports DeviceType.None, the compatibility check is skipped and
                // the update continues on the firmware code alone.
                if (deviceType != DeviceType.None)
                {
                    var device = _deviceService.CreateNewDevice(deviceType);
                    var support = device.Properties.Support;

                    if (!string.IsNullOrEmpty(device.Properties.MinimumRecommendedFirmwareVersion))
                    {
                        // The version compared here is read from the firmware image being sent,
                        // not from the panel.
                        string firmwareVersion = _firmwareService.GetFirmwareVersion(inputModel.FirmwareData);

                        if (!inputModel.ConnectionFeedback.CheckFirmwareVersion(firmwareVersion, device).Result)
                            throw new FirmwareIncompatibleException();
                    }
                }

                // The firmware code is checked before any image data is sent.
                if (!_snapService.CheckFirmwareCode(inputModel.FirmwareCode))
                {
                    throw new FirmwareUpdateException(true);
                }

                _updateConnectionStep(ConnectionStep.SendingFirmware);
                // SendFirmware and SwapFirmware return the Snap service's success flag, and a
                // false value stops the update before the panel is reset.
                if (!SendFirmware(inputModel.FirmwareData))
                {
                    throw new FirmwareUpdateException();
                }

                _updateConnectionStep(ConnectionStep.SwappingFirmware);
                if (!SwapFirmware())
                {
                    throw new FirmwareUpdateException();
                }

                ResetDevice();
                CheckResponseAfterReset();
            }, !isMiniProg, isMiniProg);

            if (!wasPrepared)
            {
                throw new FirmwareUpdateException();
            }
        }

        /// <summary>
        /// Writes the model's configuration with the restore flag passed to SendConfig. If the
        /// panel refuses with DefaultsRestoralLockException, the caller is asked for a code. A
        /// non-null code is checked and the whole operation starts again through a recursive call;
        /// a null code ends it without an error.
        /// </summary>
        public void RestoreDefaults(WriteMemoryInputModel inputModel)
        {
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                // The serial number is read up front because the code request and the exceptions
                // from CheckAutorizationType both need it.
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                var selectedDeviceType = _snapService.GetDeviceType();

                // The panel must be the same type as the model, or WrongDeviceTypeException
                // reports both types.
                if (selectedDeviceType != inputModel.Device.Type)
                {
                    throw new WrongDeviceTypeException
                    {
                        CorrectType = inputModel.Device.Type,
                        WrongType = selectedDeviceType
                    };
                }

                _updateConnectionStep(ConnectionStep.WritingConfiguration);

                try
                {
                    // No code is checked before this first attempt. A code is requested only if
                    // the panel refuses.
                    _snapService.SendConfig(inputModel.Device.Config, inputModel.Device.Properties, true);
                }
                catch (DefaultsRestoralLockException)
                {
                    string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;

                    if (code != null)
                    {
                        AuthorizationType autorizationType = _snapService.CheckCode(code);
                        CheckAutorizationType(autorizationType, deviceSerialNumber);
                        // The recursive call opens and closes its own session, and the outer
                        // TryDoingAction still ends the connection afterwards.
                        RestoreDefaults(inputModel);
                    }
                }
            }, !isMiniProg, isMiniProg);
        }

        /// <summary>
        /// Authenticates, hands the panel's basic information to the model's callback, and then
        /// lets the Snap service read the history pages with the code and device type. The input
        /// model is passed along, and this method returns nothing.
        /// </summary>
        public void ReadEventsHistory(ReadHistoryInputModel inputModel)
        {
            var deviceType = DeviceType.None;
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                if (autorizationType != AuthorizationType.None)
                {
                    inputModel.OnDeviceBasicInfoReceived(_snapService.GetDeviceBasicInfo());
                    _updateConnectionStep(ConnectionStep.ReadingEventHistory);
                    deviceType = _snapService.GetDeviceType();
                    _snapService.ReadHistoryPages(code, deviceType, inputModel);
                }
            }, !isMiniProg, isMiniProg);
        }

        /// <summary>
        /// Converts an item count into a whole percentage between 0 and 100 for the feedback model.
        /// A zero total reports 0 instead of dividing by zero. The value is truncated, not rounded:
        /// 3 of 8 gives 37.5, which is reported as 37. Counts past the total are capped at 100, and
        /// negative counts become 0.
        /// </summary>
        private void ChangePercentProgress(double data, double dataSize)
        {
            if (dataSize == 0)
            {
                _feedbackModel.ChangeProgressValue(0);
                return;
            }

            int progress = (int)Math.Min((data * 100) / dataSize, 100);

            if (progress < 0)
            {
                progress = 0;
            }
            if (progress > 100)
            {
                progress = 100;
            }

            _feedbackModel.ChangeProgressValue(progress);
        }

        /// <summary>
        /// Awaits the caller's code delegate for this serial number, and callers block on the
        /// returned task with .Result. The delegate may return null; WriteSmartDeviceData,
        /// SwitchMode, RefreshSmartDevices and RemoveDevices turn that into WrongCodeException
        /// before CheckCode runs.
        /// </summary>
        private async Task<string> GetCode(uint serialNumber, Func<uint, Task<string>> codeFunc)
        {
            return await codeFunc(serialNumber);
        }

        /// <summary>
        /// Replaces the panel's users by removing all of them and then adding each given user with
        /// the code, so an empty sequence leaves no users. Each element must be a
        /// Domain.Users.User, or the cast throws. Each add advances the shared progress counter.
        /// </summary>
        private void WriteUsersNewCommands(string code, IEnumerable<Domain.Users.IUser> users)
        {
            _snapService.RemoveAllUsers(code);

            foreach (var user in users)
            {
                _snapService.AddUser(code, (Domain.Users.User)user);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
        }

        /// <summary>
        /// Builds one block holding every user slot of the device and sends it in a single AddUsers
        /// call. Slot n carries the user whose Id equals n, or a shared placeholder when there is
        /// none. For example, with Counts.Users = 4 and users with Id 1 and 3, slots 0 and 2 hold
        /// the placeholder. Users whose Id is not below Counts.Users are not written.
        /// </summary>
        private void WriteUsersOldCommands(IEnumerable<Domain.Users.IUser> users, Domain.Device.IDevice device)
        {
            Domain.Users.User[] writeUsers = users.Select(u => UserFactory.GetBasicUser(u)).ToArray();
            var emptyUser = new Domain.Users.BasicUser(false)
            {
                Id = 0xff,
                Code = string.Empty
            };

            byte[] usersData;
            using (MemoryStream stream = new MemoryStream())
            {
                using (var writer = new Utils.BinaryReadersWriters.BinaryWriterString(stream, false))
                {
                    for (int userId = 0; userId < device.Counts.Users; userId++)
                    {
                        Domain.Users.User user = writeUsers.FirstOrDefault(x => x.Id == userId) ?? emptyUser;
                        // SupportsName is set on every slot, placeholder included, from the
                        // device's UserName support flag before the slot is serialized.
                        user.SupportsName = device.Properties.Support.UserName;
                        user.Serialize(writer);
                    }
                }

                // MemoryStream.ToArray still returns the written bytes after the writer's using
                // block has disposed of it.
                usersData = stream.ToArray();
            }

            _snapService.AddUsers(usersData);
        }

        /// <summary>
        /// Uses the id list for the progress total, then reads each user with the code, advancing
        /// progress once per user. For example, 5 ids show 20% after the first user.
        /// </summary>
        private ICollection<Domain.Users.User> GetUsersNewCommands(string code)
        {
            snapProgressMax = _snapService.GetUserIds().Count;
            var result = new List<Domain.Users.User>();

            foreach (var id in _snapService.GetUserIds())
            {
                var user = _snapService.GetUser(code, id);
                result.Add(user);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }

            return result;
        }

        /// <summary>
        /// Parses the single user block from the panel as consecutive BasicUser records. The loop
        /// has no end condition of its own and stops when Deserialize throws, as a BinaryReader
        /// does once the data runs out. Active users read before that point are kept, and inactive
        /// records are skipped.
        /// </summary>
        private ICollection<Domain.Users.User> GetUsers()
        {
            byte[] usersData = _snapService.GetUsersData().ToArray();
            ICollection<Domain.Users.User> result = new List<Domain.Users.User>();
            using (MemoryStream stream = new MemoryStream(usersData))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                try
                {
                    while (true)
                    {
                        var u = new Domain.Users.BasicUser(false);
                        u.Deserialize(reader);

                        if (u.IsActive)
                        {
                            result.Add(u);
                        }
                    }
                }
                catch { }
            }
            snapProgress = 100;
            return result;
        }

        /// <summary>
        /// Runs an operation's action and ends the session. In the MiniProg branch,
        /// EndConnection(true) runs after success or cancellation, and any other exception leaves
        /// without calling it. In the other branch, EndConnection runs in finally with the given
        /// flag. Cancellation is logged and swallowed in both branches, and the return value is
        /// true only when the action finished.
        /// </summary>
        private bool TryDoingAction(Action action, bool isSetDiagnosticModeRequest = true, bool asMiniProg = false)
        {
            bool wasPrepared = false;
            if (asMiniProg)
            {
                try
                {
                    action();
                    wasPrepared = true;
                    EndConnection(true);
                }
                catch (OperationCanceledException)
                {
                    _logger.Error(Resource.OperationWasCancelled);
                    EndConnection(true);
                }
            }
            else

            {
                try
                {
                    action();
                    wasPrepared = true;
                }
                catch (OperationCanceledException)
                {
                    _logger.Error(Resource.OperationWasCancelled);
                }
                finally
                {
                    EndConnection(isSetDiagnosticModeRequest);
                }
            }
            return wasPrepared;
        }

        private bool SwapFirmware()
        {
            return _snapService.SwapFirmware();
        }

        private void CheckResponseAfterReset()
        {
            bool? result = null;
            while(result is null)
            try
            {
                result = _snapService.CheckFirmwareWasAccepted();
                if(!result.Value)
                {
                    throw new FirmwareUpdateException();
                }
            }
            catch
            {
            }
        }

        private void ResetDevice()
        {
            _snapService.ResetDevice();
        }

        private bool SendFirmware(byte[] firmwareData)
        {
            return _snapService.SendFirmware(firmwareData);
        }

        /// <summary>
        /// Writes the configuration without the restore flag that RestoreDefaults passes to
        /// SendConfig.
        /// </summary>
        private void WriteConfig(Domain.MemoryMap.Config deviceConfig, DeviceProperties deviceProperties)
        {
            _snapService.SendConfig(deviceConfig, deviceProperties, false);
        }

        /// <summary>
        /// Opens the port through the Snap service, switches a MiniProg programmer into programming
        /// mode, and then requires a recognised, supported device. Serial-port, unsupported-device,
        /// access, cancellation, timeout and wrong-code exceptions pass through unchanged so
        /// callers can handle them. Any other exception is logged and replaced by a plain
        /// ConnectionException, so the original cause appears only in the log.
        /// </summary>
        private void StartConnection(CancellationToken token, ConnectionFeedbackModel feedback, bool closePortBeforeOpen = true)
        {
            try
            {
                _snapService.OpenConnection(_serialPortAdapter, token, feedback, closePortBeforeOpen);
                if (_appConfiguration.GetConnectionType() == ConnectionType.MiniProg)
                {
                    _snapService.SetProgrammingModeRequest();
                }
                var device = _snapService.GetDevice();

                // A missing device raises ConnectionException, while an unsupported device raises
                // NotSupportedDeviceException, which carries the device type.
                if (device == null)
                {
                    throw new ConnectionException();
                }

                if (!device.Supported)
                {
                    throw new NotSupportedDeviceException(device.Type);
                }
            }
            catch (Exception ex) when
                (ex is SerialPortException ||
                 ex is NotSupportedDeviceException ||
                 ex is UnauthorizedAccessException ||
                 ex is OperationCanceledException ||
                 ex is TimeoutException ||
                 ex is WrongCodeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Cannot start connection {ex}");
                throw new ConnectionException();
            }
        }

        private Domain.MemoryMap.Config ReadConfig(string code, DeviceType deviceType)
        {
            return _snapService.GetConfig(code, deviceType);
        }
        /// <summary>
        /// Closes the Snap connection. When the flag is set and the configured connection is
        /// MiniProg, it first asks the panel back into diagnostic mode. The service's cancellation
        /// state is reset before that request, and any failure of the request is ignored so the
        /// port still gets closed.
        /// </summary>
        public void EndConnection(bool isSetDiagnosticModeRequest = true)
        {
            if (isSetDiagnosticModeRequest && _appConfiguration.GetConnectionType() == ConnectionType.MiniProg)
            {
                try
                {
                    _snapService.ResetCancellationToken();
                    _logger.Info(Resource.ChangeDeviceInDiagnosticMode);
                    _snapService.SetDiagnosticModeRequest();
                }
                catch (Exception)
                {
                }
            }
            _logger.Info(Resource.CloseConnectionWithDevice);
            _snapService.CloseConnection();

        }

        /// <summary>
        /// Turns the panel's answer into exceptions that carry the serial number. None means the
        /// code was rejected, and DeviceTemporarilyBlocked means the panel is refusing access for
        /// now. Any other value lets the caller continue.
        /// </summary>
        private void CheckAutorizationType(AuthorizationType authorizationType, uint serialNumber)
        {
            switch (authorizationType)
            {
                case AuthorizationType.None:
                    throw new WrongCodeException
                    {
                        SerialNumber = serialNumber
                    };
                case AuthorizationType.DeviceTemporarilyBlocked:
                    throw new DeviceTemporarilyBlockedException
                    {
                        SerialNumber = serialNumber
                    };
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads SnapK device lists one kind at a time into inputData. The progress total is the
        /// sum of the id counts for each supported kind, and the Get methods share snapProgress, so
        /// the bar runs once across all kinds. For example, 3 detectors and 2 sirens give a total
        /// of 5, and the fourth item shows 80%.
        /// </summary>
        private void ReadDevicesSnapK(ReadMemoryInputModel inputModel, DeviceSupportedProperties support, CreateNewDeviceInputData inputData, string code)
        {
            _updateConnectionStep(ConnectionStep.ReadingDevices);
            if (support.WirelessDevice)
            {
                snapProgress = 0;
                snapProgressMax = (support.WirelessDevice ? _snapService.GetDetectorIds().Count : 0) +
                                  (support.WirelessSiren ? _snapService.GetSirenIds().Count : 0) +
                                  (support.AvaKey ? _snapService.GetSmartTagIds().Count : 0) +
                                  (support.RemoteController ? _snapService.GetRemoteDeviceIds().Count : 0);

                if (support.WirelessDevice)
                {
                    inputData.Detectors = GetDetectors();
                }

                if (support.WirelessSiren)
                {
                    inputData.Sirens = GetSirens();
                }

                if (support.AvaKey)
                {
                    inputData.SmartTags = GetSmartTags();
                }

                if (support.RemoteController)
                {
                    inputData.RemoteControllers = GetRemoteControllers();
                }
            }
        }

        /// <summary>
        /// SnapK write path. The date and time are set first when requested. The device and user
        /// lists are written by clearing each list on the panel and adding the model's entries. The
        /// configuration is written last when any part was selected.
        /// </summary>
        private void WriteConfigurationSnapK(WriteMemoryInputModel inputModel, Domain.Device.IDevice device, string code, DateTime? dateTime = null)
        {
            if (inputModel.WriteDateTime && dateTime != null)
            {
                _updateConnectionStep(ConnectionStep.WritingDateTime);
                _snapService.SetTime(dateTime.Value);
            }

            Domain.MemoryMap.Config currentConfig = inputModel.Device.Config;
            if (!inputModel.ConfigurationReReadSkip)
            {
                // The configuration is read back from the panel when at least one of the three
                // parts is not being written. For example, WriteConfig and WriteDevices without
                // WriteUserRelated triggers the read, while all three set use the model's
                // configuration as it is.
                if (!inputModel.WriteConfig || !inputModel.WriteDevices || !inputModel.WriteUserRelated)
                {
                    _updateConnectionStep(ConnectionStep.ReadingConfiguration);
                    currentConfig = ReadConfig(code, inputModel.Device.Type);
                }
            }

            // The wireless lists exist only on ITalrolorDevice, so the device and user sections
            // below are skipped for other devices.
            ITalrolorDevice talrolorDevice = inputModel.Device as ITalrolorDevice;
            if (inputModel.WriteConfig)
            {
                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.Settings, inputModel.Device.Config);
            }

            // The feedback model is told that writing has started before the list writes, and that
            // it has finished after the final configuration write.
            inputModel.ConnectionFeedback.IsWritingConfiguration(true);

            if (talrolorDevice != null && inputModel.WriteDevices)
            {
                // Only inputs whose device is a detector or a keypad go into the detector list.
                IEnumerable<Domain.WirelessDevices.WirelessDevice> writeDetectors = talrolorDevice.WirelessInputs.Where(e => _wirelessDeviceService.IsDetector(e.WirelessDevice) || _wirelessDeviceService.IsKeypad(e.WirelessDevice))
                                                                                                            .Select(e => e.WirelessDevice);
                IEnumerable<Domain.WirelessDevices.WirelessDevice> writeSirens = talrolorDevice.WirelessOutputs.Select(e => e.WirelessDevice);

                _updateConnectionStep(ConnectionStep.WritingDevices);
                snapProgress = 0;
                // Detectors and sirens share one progress run. For example, 4 detectors and 1
                // siren advance the bar in steps of 20%.
                snapProgressMax = writeDetectors.Count() + writeSirens.Count();
                if (device.Properties.Support.WirelessDevice)
                {
                    WriteDetectors(writeDetectors);
                }

                if (device.Properties.Support.WirelessSiren)
                {
                    WriteSirens(writeSirens);
                }

                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.DevicesWithZone, inputModel.Device.Config);
            }

            if (talrolorDevice != null && inputModel.WriteUserRelated)
            {
                var writeRemoteControllers = talrolorDevice.RemoteControllers.Select(e => e.WirelessDevice);
                var writeSmartTags = talrolorDevice.SmartTags.Select(e => e.WirelessDevice);
                var writeUsers = talrolorDevice.Users.Where(e => e.IsActive);

                snapProgress = 0;
                // Remote controllers, smart tags and active users share one progress run.
                snapProgressMax = writeRemoteControllers.Count() + writeSmartTags.Count() + writeUsers.Count();

                _updateConnectionStep(ConnectionStep.WritingUserRelated);

                // Panels with the new commands take users one at a time with the code. Older
                // panels take the full slot block built by WriteUsersOldCommands.
                if (device.Properties.Support.UserNewSnapCommands)
                {
                    WriteUsersNewCommands(code, writeUsers);
                }
                else
                {
                    WriteUsersOldCommands(writeUsers, device);
                }

                if (device.Properties.Support.RemoteController)
                {
                    WriteRemoteControllers(writeRemoteControllers);
                }

                if (device.Properties.Support.AvaKey)
                {
                    WriteSmartTags(writeSmartTags);
                }

                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.Users, inputModel.Device.Config);
            }

            // The configuration is written once at the end, and only if some part was selected.
            if (inputModel.WriteConfig || inputModel.WriteDevices || inputModel.WriteUserRelated)
            {
                _updateConnectionStep(ConnectionStep.WritingConfiguration);
                WriteConfig(inputModel.Device.Config, inputModel.Device.Properties);
            }

            inputModel.ConnectionFeedback.IsWritingConfiguration(false);
        }

        /// <summary>
        /// Builds a wireless device instance from each detector's serial number and Keeloq counter
        /// values, and numbers it with the panel's id.
        /// </summary>
        private ICollection<Domain.WirelessDevices.WirelessDevice> GetDetectors()
        {
            List<Domain.WirelessDevices.WirelessDevice> result = new List<Domain.WirelessDevices.WirelessDevice>();
            foreach (var id in _snapService.GetDetectorIds())
            {
                var detectorBase = _snapService.GetDetector(id);
                var device = _wirelessDeviceService.GetDeviceInstance(detectorBase.SerialNumber, detectorBase.KeeloqCounter.Sync, detectorBase.KeeloqCounter.Resync);
                device.Number = id;
                result.Add(device);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
            return result;
        }

        /// <summary>
        /// When the wireless device service returns no instance for a smart tag, the tag is left
        /// out but still advances progress.
        /// </summary>
        private ICollection<Domain.WirelessDevices.WirelessDevice> GetSmartTags()
        {
            List<Domain.WirelessDevices.WirelessDevice> result = new List<Domain.WirelessDevices.WirelessDevice>();
            foreach (var id in _snapService.GetSmartTagIds())
            {
                var smartTag = _snapService.GetSmartTag(id);
                var device = _wirelessDeviceService.GetDeviceInstance(smartTag.SerialNumber, smartTag.KeeloqCounter.Sync, smartTag.KeeloqCounter.Resync);
                if(device != null)
                {
                    device.Number = id;
                    result.Add(device);
                }
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
            return result;
        }

        /// <summary>
        /// Like GetSmartTags, this skips serial numbers that yield no instance. The Resync value
        /// read from the panel is also copied onto the new instance's counter.
        /// </summary>
        private ICollection<Domain.WirelessDevices.WirelessDevice> GetSirens()
        {
            List<Domain.WirelessDevices.WirelessDevice> result = new List<Domain.WirelessDevices.WirelessDevice>();
            foreach (var id in _snapService.GetSirenIds())
            {
                var siren = _snapService.GetSiren(id);
                var device = _wirelessDeviceService.GetDeviceInstance(siren.SerialNumber, siren.KeeloqCounter.Sync, siren.KeeloqCounter.Resync);
                if(device != null)
                {
                    device.Number = (uint)id;
                    device.KeeloqCounter.Resync = siren.KeeloqCounter.Resync;
                    result.Add(device);
                }
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
            return result;
        }

        /// <summary>
        /// Follows the same pattern as GetSirens: null instances are skipped, and the panel's
        /// Resync value is copied onto each kept instance.
        /// </summary>
        private ICollection<Domain.WirelessDevices.WirelessDevice> GetRemoteControllers()
        {
            List<Domain.WirelessDevices.WirelessDevice> result = new List<Domain.WirelessDevices.WirelessDevice>();
            foreach (var id in _snapService.GetRemoteDeviceIds())
            {
                var remoteController = _snapService.GetRemoteDevice(id);
                var device = _wirelessDeviceService.GetDeviceInstance(remoteController.SerialNumber, remoteController.KeeloqCounter.Sync, remoteController.KeeloqCounter.Resync);
                if (device != null)
                {
                    device.Number = (uint)id;
                    device.KeeloqCounter.Resync = remoteController.KeeloqCounter.Resync;
                    result.Add(device);
                }
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
            return result;
        }

        /// <summary>
        /// Replaces the panel's detectors in full by clearing the list first, so detectors missing
        /// from the sequence are removed and an empty sequence leaves none.
        /// </summary>
        private void WriteDetectors(IEnumerable<Domain.WirelessDevices.WirelessDevice> wirelessDevices)
        {
            _snapService.RemoveAllDetectors();

            foreach (var detector in wirelessDevices)
            {
                _snapService.AddDetector(detector);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
        }

        /// <summary>
        /// Replaces the panel's smart tags in the same way, clearing them before adding the given
        /// ones.
        /// </summary>
        private void WriteSmartTags(IEnumerable<Domain.WirelessDevices.WirelessDevice> wirelessDevices)
        {
            _snapService.RemoveAllSmartTags();

            foreach (var smartTag in wirelessDevices)
            {
                _snapService.AddSmartTag(smartTag);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
        }

        /// <summary>
        /// Replaces the panel's sirens in the same way, clearing them before adding the given ones.
        /// </summary>
        private void WriteSirens(IEnumerable<Domain.WirelessDevices.WirelessDevice> wirelessDevices)
        {
            _snapService.RemoveAllSirens();

            foreach (var siren in wirelessDevices)
            {
                _snapService.AddSiren(siren);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
        }

        /// <summary>
        /// Replaces the panel's remote devices in the same way, clearing them before adding the
        /// given ones.
        /// </summary>
        private void WriteRemoteControllers(IEnumerable<Domain.WirelessDevices.WirelessDevice> wirelessDevices)
        {
            _snapService.RemoveAllRemoteDevices();

            foreach (var siren in wirelessDevices)
            {
                _snapService.AddRemoteDevice(siren);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
        }

        /// <summary>
        /// SnapL write path. Extension modules are read from the panel and stored on the model
        /// first. When both devices and user-related items are written, a single
        /// RemoveDevices(DEVICE_A) call runs and the per-section removals of DEVICE_Z and DEVICE_R
        /// are skipped; otherwise only the removal for the section being written runs. Items are
        /// sent as section packets numbered by one counter, and currentConfig is written last.
        /// </summary>
        private void WriteConfigurationSnapL(WriteMemoryInputModel inputModel, DeviceSupportedProperties support, string code, DateTime? dateTime = null)
        {
            DeviceModules deviceModules = _snapService.GetDeviceModules();
            inputModel.Device.Modules = deviceModules;

            if (inputModel.WriteDateTime && dateTime != null)
            {
                _updateConnectionStep(ConnectionStep.WritingDateTime);
                _snapService.SetTime(dateTime.Value);
            }

            Domain.MemoryMap.Config currentConfig = inputModel.Device.Config;
            if (!inputModel.ConfigurationReReadSkip)
            {
                if (!inputModel.WriteConfig || !inputModel.WriteDevices || !inputModel.WriteUserRelated)
                {
                    _updateConnectionStep(ConnectionStep.ReadingConfiguration);
                    currentConfig = ReadConfig(code, inputModel.Device.Type);
                }
            }

            if (inputModel.WriteConfig)
            {
                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.Settings, inputModel.Device.Config);
            }

            inputModel.ConnectionFeedback.IsWritingConfiguration(true);

            // Records that the DEVICE_A removal has already run, so the per-section removals below
            // are skipped.
            bool removedAllDevices = false;

            if (inputModel.WriteDevices && inputModel.WriteUserRelated)
            {
                _snapService.RemoveDevices(SnapL_DeviceType.DEVICE_A);
                removedAllDevices = true;
            }

            // itemNumber keeps counting across every loop below. For example, with 2 wireless
            // inputs, 1 wireless output and no wired items written, those take 1, 2 and 3, and the
            // first smart tag gets 4. When devices are not written, the smart tags start at 1.
            int itemNumber = 1;

            if (inputModel.Device is ITalrolorDevice talrolorDevice && inputModel.WriteDevices == true)
            {
                snapProgress = 0;
                snapProgressMax = talrolorDevice.WirelessInputs.Count
                                + talrolorDevice.WirelessOutputs.Count
                                + inputModel.Device.WiredInputs.Count
                                + inputModel.Device.WiredOutputs.Count;

                _updateConnectionStep(ConnectionStep.WritingDevices);
                // Reports 0% straight away so the bar restarts for this phase.
                ChangePercentProgress(snapProgress, snapProgressMax);
                if (!removedAllDevices)
                {
                    _snapService.RemoveDevices(SnapL_DeviceType.DEVICE_Z);
                }

                foreach(Domain.Inputs.WirelessInput input in talrolorDevice.WirelessInputs)
                {
                    var packet = _snapService.GetWritePacketFromSections(input.SnapLSections, itemNumber++);
                    _snapService.WriteDeviceSnapL(packet);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                foreach (Domain.Outputs.WirelessOutput output in talrolorDevice.WirelessOutputs)
                {
                    var packet = _snapService.GetWritePacketFromSections(output.SnapLSections, itemNumber++);
                    _snapService.WriteDeviceSnapL(packet);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                foreach (Domain.Inputs.IInput input in inputModel.Device.WiredInputs)
                {
                    var talrolorInput = input as Domain.Inputs.ITalrolorInput;
                    var packet = _snapService.GetWritePacketFromSections(talrolorInput.SnapLSections, itemNumber++);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                foreach (Domain.Outputs.IOutput output in inputModel.Device.WiredOutputs)
                {
                    var talrolorOutput = output as Domain.Outputs.ITalrolorOutput;
                    var packet = _snapService.GetWritePacketFromSections(talrolorOutput.SnapLSections, itemNumber++);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.DevicesWithZone, inputModel.Device.Config);
            }

            if (inputModel.Device is ITalrolorDevice talrolorDeviceUser && inputModel.WriteUserRelated == true)
            {
                // Only active users are written and counted.
                var writeUsers = talrolorDeviceUser.Users.Where(e => e.IsActive);
                snapProgress = 0;
                snapProgressMax = talrolorDeviceUser.SmartTags.Count
                                + talrolorDeviceUser.RemoteControllers.Count
                                + writeUsers.Count();

                _updateConnectionStep(ConnectionStep.WritingUserRelated);
                // Reports 0% at the start of the user-related phase, as the device phase does.
                ChangePercentProgress(snapProgress, snapProgressMax);

                if (!removedAllDevices)
                {
                    _snapService.RemoveDevices(SnapL_DeviceType.DEVICE_R);
                }

                foreach (Domain.SmartTag.SmartTag smartTag in talrolorDeviceUser.SmartTags)
                {
                    var packet = _snapService.GetWritePacketFromSections(smartTag.SnapLSections, itemNumber++);
                    _snapService.WriteDeviceSnapL(packet);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                foreach (Domain.RemoteController.RemoteController rc in talrolorDeviceUser.RemoteControllers)
                {
                    var packet = _snapService.GetWritePacketFromSections(rc.SnapLSections, itemNumber++);
                    _snapService.WriteDeviceSnapL(packet);
                    ChangePercentProgress(++snapProgress, snapProgressMax);
                }

                // The SnapL path always uses the per-user commands and has no old-command branch.
                WriteUsersNewCommands(code, writeUsers);

                _snapService.UpdateConfigPart(currentConfig, Domain.MemoryMap.Params.ParamGroup.Users, inputModel.Device.Config);
            }

            // Smart-home sectors are written independently of the other three flags. Sectors that
            // fail to write become warnings rather than stopping the write.
            if (inputModel.Device is ITalrolorDevice talrolorDeviceSmartHome && inputModel.WriteSmartHomeConfiguration == true)
            {
                _updateConnectionStep(ConnectionStep.WritingSmartHomeConfiguration);
                ICollection<string> sectionWriteFailedItems = WriteSmartHomeConfiguation(talrolorDeviceSmartHome.SmartHomeConfiguration);
                inputModel.ConnectionFeedback.AddWarrnings?.Invoke(sectionWriteFailedItems);
            }

            if (inputModel.WriteConfig || inputModel.WriteDevices || inputModel.WriteUserRelated)
            {
                _updateConnectionStep(ConnectionStep.WritingConfiguration);
                // Writes currentConfig, the configuration that the UpdateConfigPart calls above
                // worked on.
                WriteConfig(currentConfig, inputModel.Device.Properties);
            }

            inputModel.ConnectionFeedback.IsWritingConfiguration(false);
            
        }

        /// <summary>
        /// Collects raw section data for SnapL devices: the ids of DEVICE_A, plus the DEVICE_h ids
        /// when the device supports smart devices and the SMART_HOME module is present. Each id is
        /// read with GetDeviceData, which also returns its type, and the pair is wrapped in
        /// DeviceSnapL. Progress counts all ids; for example, 6 plus 2 ids give steps of 12.5%.
        /// </summary>
        private ICollection<DeviceSnapL> ReadDevicesSnapL(ReadMemoryInputModel inputModel, DeviceSupportedProperties support, DeviceModules modules, CreateNewDeviceInputData inputData, string code)
        {
            snapProgress = 0;

            // The packet exchange is passed in as a method group, so GetDevicesIds sends its
            // requests through SendAndRecievePacket typed for SnapPacket_LL.
            var ids = _snapService.GetDevicesIds(SnapL_DeviceType.DEVICE_A, 
                                                 _snapService.SendAndRecievePacket<SnapPacket_LL>);
            snapProgressMax = ids.Count;

            if (support.SmartDevices && modules.Contains(DeviceModule.SMART_HOME))
            {
                var smartDeviceIds = _snapService.GetDevicesIds(SnapL_DeviceType.DEVICE_h, _snapService.SendAndRecievePacket<SnapPacket_LL>);
                ids = ids.Concat(smartDeviceIds).ToList();
                snapProgressMax += smartDeviceIds.Count;
            }
            
            _updateConnectionStep(ConnectionStep.ReadingDevices);
            ChangePercentProgress(snapProgress, snapProgressMax);
            List<DeviceSnapL> devicesSnapL = new List<DeviceSnapL>();

            foreach (uint id in ids)
            {
                uint deviceType;
                var sections = _snapService.GetDeviceData(id, out deviceType);
                devicesSnapL.Add(new DeviceSnapL(deviceType, sections));
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }

            return devicesSnapL;
        }

        /// <summary>
        /// Reads every DEVICE_h id and has the smart device service build a SmartDevice from each
        /// device's sections.
        /// </summary>
        private ICollection<SmartDevice> GetSmartDevices()
        {
            var ids = _snapService.GetDevicesIds(SnapL_DeviceType.DEVICE_h, _snapService.SendAndRecievePacket<SnapPacket_LL>);

            List<SmartDevice> smartDevices = new List<SmartDevice>();
            foreach (uint id in ids)
            {
                uint deviceType;
                var sections = _snapService.GetDeviceData(id, out deviceType);
                var smartDevice = _smartDeviceService.CreateSmartDeviceFromSections(sections);
                smartDevices.Add(smartDevice);
            }

            return smartDevices;
        }

        /// <summary>
        /// Reads one device's sections by id within its own authenticated session. With
        /// advancedParams, the panel is asked for those parameters only; with null, GetDeviceData
        /// reads the device in the model's Mode. Returns an empty list when cancelled.
        /// </summary>
        public ICollection<Domain.Snap.Packets.SectionValue> ReadSmartDeviceData(ReadMemoryInputModel inputModel, uint id, ICollection<int> advancedParams)
        {
            List<Domain.Snap.Packets.SectionValue> result = new List<Domain.Snap.Packets.SectionValue>();

            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
                _feedbackModel = inputModel.ConnectionFeedback;
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                _updateConnectionStep(ConnectionStep.ReadingSmartDevice);
                snapProgress = 0;
                // A single-step progress run that goes from 0 to 100%.
                snapProgressMax = 1;

                uint deviceType;
                var sections = advancedParams != null ? _snapService.GetDeviceSmartAdvancedData(id, advancedParams, out deviceType) : _snapService.GetDeviceData(id, out deviceType, inputModel.Mode);
                ChangePercentProgress(++snapProgress, snapProgressMax);

                result = sections.ToList();
            }, !isMiniProg, isMiniProg);
            return result;
        }

        /// <summary>
        /// Builds one write packet from the given sections and sends it in an authenticated
        /// session. A null code is rejected with WrongCodeException before CheckCode is asked.
        /// </summary>
        public void WriteSmartDeviceData(WriteMemoryInputModel inputModel, ICollection<Domain.Snap.Packets.SectionValue> deviceSections)
        {
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;

            TryDoingAction(() =>
            {
                _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
                _feedbackModel = inputModel.ConnectionFeedback;
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                if (code == null)
                {
                    throw new WrongCodeException
                    {
                        SerialNumber = deviceSerialNumber
                    };
                }

                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                _updateConnectionStep(ConnectionStep.WritingSmartDevice);
                snapProgress = 0;
                snapProgressMax = 1;

                var writePacket = _snapService.GetWritePacketForSmartDevice(deviceSections);
                _snapService.WriteDeviceSnapL(writePacket);
                ChangePercentProgress(++snapProgress, snapProgressMax);
            }, !isMiniProg, isMiniProg);
        }

        /// <summary>
        /// Switches the panel mode, then closes the connection without the diagnostic-mode request,
        /// whatever the connection type. Returns false when cancelled; other exceptions propagate
        /// after the connection is closed.
        /// </summary>
        public bool WriteSwitchMode(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode, SnapL_DeviceType deviceType)
        {
            return TryDoingAction(() =>
            {
                SwitchMode(inputModel, newMode, deviceType);
            }, isSetDiagnosticModeRequest: false);
        }

        /// <summary>
        /// Switches the panel to newMode for DEVICE_h, then polls once a second until
        /// DetectSmartDevice returns a packet whose data is neither empty nor "0". The smart device
        /// list is then read. The mode is reset to normal when the packet reports Result, on
        /// cancellation, or when the token was cancelled, and the connection is ended in every
        /// case. The detected packet's data is parsed into sections for the returned model.
        /// </summary>
        public SmartDevicesDetectModel WritePairUnpairSmart(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode)
        {
            ICollection<SmartDevice> devices = null;
            SnapPacket_Lr resultPacket = null;
            try
            {
                SwitchMode(inputModel, newMode, SnapL_DeviceType.DEVICE_h);

                _updateConnectionStep(ConnectionStep.DetectingDevice);
                Task searchTask = Task.Run(() =>
                {
                    while (resultPacket == null || string.IsNullOrEmpty(resultPacket.Data) || resultPacket.Data == "0")
                    {
                        Thread.Sleep(1000);
                        resultPacket = _snapService.DetectSmartDevice(0);
                    }
                }, inputModel.Token);

                // Task.WaitAll wraps failures in AggregateException, so the catch filters also
                // test InnerException.
                Task.WaitAll(searchTask);

                devices = GetSmartDevices();

                if (resultPacket.Result)
                {
                    ResetModeToNormal();
                }
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex.InnerException is OperationCanceledException)
            {
                // Cancellation is logged rather than rethrown, and the panel is returned to normal
                // mode before the connection closes.
                _logger.Error(Resource.OperationWasCancelled);
                ResetModeToNormal();
            }
            catch (Exception ex) when (ex.InnerException is TimeoutException)
            {
                throw ex.InnerException;
            }
            finally
            {
                // Runs whether or not an exception escaped, so a cancelled token always leads to a
                // mode reset before EndConnection.
                if (inputModel.Token.IsCancellationRequested)
                {
                    ResetModeToNormal();
                }
                EndConnection();
            }

            uint code;
            var sections = _snapService.GetSectionsFromReadPacket(new SnapPacket_LR(resultPacket.Data), 10000u, out code);
            return new SmartDevicesDetectModel
            {
                PacketData = sections,
                ReturnedDevices = devices
            };
        }

        /// <summary>
        /// Shared by WriteSwitchMode and WritePairUnpairSmart. It assigns the callback fields,
        /// connects with the port closed first whatever the connection type, and requires a
        /// non-null, accepted code. It then sends the mode switch as a one-step progress run. It
        /// leaves the connection open for its callers to close.
        /// </summary>
        private void SwitchMode(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode, SnapL_DeviceType deviceType)
        {
            _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
            _feedbackModel = inputModel.ConnectionFeedback;
            _updateConnectionStep(ConnectionStep.Connecting);
            StartConnection(inputModel.Token, inputModel.ConnectionFeedback);
            uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
            string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
            if (code == null)
            {
                throw new WrongCodeException
                {
                    SerialNumber = deviceSerialNumber
                };
            }

            AuthorizationType autorizationType = _snapService.CheckCode(code);
            CheckAutorizationType(autorizationType, deviceSerialNumber);

            _updateConnectionStep(ConnectionStep.SwitchingPanelMode);
            snapProgress = 0;
            snapProgressMax = 1;

            _snapService.SwitchMode(newMode, deviceType);
            ChangePercentProgress(++snapProgress, snapProgressMax);
        }

        /// <summary>
        /// Sends SnapPacket_Ln after clearing the service's cancellation state. Errors are logged
        /// and swallowed, so the method can be called from catch and finally blocks without
        /// replacing the exception already in flight.
        /// </summary>
        private void ResetModeToNormal()
        {
            try
            {
                var resetPacket = new Domain.Snap.Packets.SnapPacket_Ln();
                _snapService.ResetCancellationToken();
                _snapService.SendAndRecievePacket(resetPacket);
            }
            catch(Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Authenticates and reads the smart device list outside TryDoingAction, using its own
        /// catch and finally blocks. A cancellation returns null, because devices is assigned only
        /// after a complete read. A TimeoutException found as the inner exception is rethrown
        /// unwrapped, and the connection is ended in every case.
        /// </summary>
        public ICollection<SmartDevice> RefreshSmartDevices(WriteMemoryInputModel inputModel)
        {
            ICollection<SmartDevice> devices = null;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            try
            {
                _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
                _feedbackModel = inputModel.ConnectionFeedback;
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                if (code == null)
                {
                    throw new WrongCodeException
                    {
                        SerialNumber = deviceSerialNumber
                    };
                }

                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                _updateConnectionStep(ConnectionStep.ReadingDevices);
                snapProgress = 0;
                snapProgressMax = 1;

                devices = GetSmartDevices();

                ChangePercentProgress(++snapProgress, snapProgressMax);
            }
            catch(Exception ex) when (ex is OperationCanceledException || ex.InnerException is OperationCanceledException)
            {
                _logger.Error(Resource.OperationWasCancelled);
                ResetModeToNormal();
            }
            catch (Exception ex) when (ex.InnerException is TimeoutException)
            {
                throw ex.InnerException;
            }
            finally
            {
                if (inputModel.Token.IsCancellationRequested)
                {
                    ResetModeToNormal();
                }
                EndConnection();
            }

            return devices;
        }

        /// <summary>
        /// Removes either all panel devices of deviceTypes, when deviceIds is null, or exactly the
        /// listed ids through a SnapPacket_LD. In the second case, deviceTypes only decides the
        /// result. The result is the refreshed smart device list when deviceTypes is DEVICE_h, and
        /// null otherwise, including when the operation is cancelled.
        /// </summary>
        public object RemoveDevices(WriteMemoryInputModel inputModel, ICollection<int> deviceIds, SnapL_DeviceType deviceTypes)
        {
            object resultData = null;
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                _updateConnectionStep = inputModel.ConnectionFeedback.UpdateStepNumber;
                _feedbackModel = inputModel.ConnectionFeedback;
                _updateConnectionStep(ConnectionStep.Connecting);
                StartConnection(inputModel.Token, inputModel.ConnectionFeedback, !isMiniProg);
                uint deviceSerialNumber = _snapService.GetDeviceInfo(DeviceInfo.ScmdIdSerial).HexToUInt();
                string code = GetCode(deviceSerialNumber, inputModel.ConnectionFeedback.GetSnapCode).Result;
                if (code == null)
                {
                    throw new WrongCodeException
                    {
                        SerialNumber = deviceSerialNumber
                    };
                }

                AuthorizationType autorizationType = _snapService.CheckCode(code);
                CheckAutorizationType(autorizationType, deviceSerialNumber);

                _updateConnectionStep(ConnectionStep.RemovingDevices);
                snapProgress = 0;
                snapProgressMax = 1;

                if (deviceIds == null)
                {
                    _snapService.RemoveDevices(deviceTypes);
                }
                else
                {
                    var packet = new SnapPacket_LD
                    {
                        DevicesToRemoveIds = deviceIds.ToArray()
                    };
                    _snapService.SendAndRecievePacket(packet);
                }

                if (deviceTypes == SnapL_DeviceType.DEVICE_h)
                {
                    resultData = GetSmartDevices();
                }

                ChangePercentProgress(++snapProgress, snapProgressMax);
            }, !isMiniProg, isMiniProg);

            return resultData;
        }

        /// <summary>
        /// Rewrites the smart-home sectors over the connection that is already open, and does not
        /// end that connection. All sectors are cleared, the configuration is converted into
        /// multi-data items hashed with CRC32, and each item is serialized, given its length and
        /// CRC, and written to the sector its header names. A failed write does not throw; it adds
        /// a label that calls the item a scene when its Tcl text contains "SCENE-RUN-" and a rule
        /// otherwise.
        /// </summary>
        public ICollection<string> WriteSmartHomeConfiguation(Application.Core.Tcl.Domain.Configuration.SmartHomeConfiguration configuration)
        {
            _snapService.ClearAllSectors();
            var inputModel = new WriteSmartHomeConfigurationInputModel
            {
                Configuration = configuration,
                HashFunction = _crcService.GetCrc32
            };

            List<string> failedItems = new List<string>();
            var multidatas = _tclService.Convert(inputModel);
            foreach(var multiData in multidatas)
            {
                byte[] content = _binarySerializeService.Serialize(multiData, true, false);
                // The length and CRC are patched after serialization, because both describe the
                // serialized bytes.
                UpdateMultiDataCrc(content);
                if (!_snapService.WriteSector((byte)(multiData.Header.SectorIndex), content))
                {
                    var isScene = multiData.Tcl.Contains("SCENE-RUN-");
                    failedItems.Add($"{(isScene ? Resource.Scene : Resource.Rule)} \"{multiData.Options.Label}\"");
                }
            }
            return failedItems;
        }

        /// <summary>
        /// Writes a one-scene test configuration and runs it at once. It uses its own feedback
        /// model with an empty message callback and a token that cannot be cancelled, so it is not
        /// tied to any caller's model. The scene name gets a TEST_ prefix and is shortened to 31
        /// bytes, and the same string is used both to store and to run the scene. If the converter
        /// returns null, nothing is written, and TryDoingAction still closes the connection.
        /// </summary>
        public void TestSmartHomeScene(string sceneName, IEnumerable<Application.Core.Tcl.Domain.Actions.Action> actions)
        {
            bool isMiniProg = _appConfiguration.GetConnectionType() == ConnectionType.MiniProg;
            TryDoingAction(() =>
            {
                ConnectionFeedbackModel feedback = new ConnectionFeedbackModel()    
                {
                    ReceivedMessageFromDevice = () => { },
                };
                StartConnection(new CancellationToken(), feedback, !isMiniProg);

                var testSceneName = $"TEST_{sceneName}".ShortenStringToByteSize(31);

                var inputModel = new WriteSmartHomeConfigurationInputModel
                {
                    Configuration = new Tcl.Domain.Configuration.SmartHomeConfiguration
                    {
                        Scenes = new List<Tcl.Domain.Scenes.IScene>
                        {
                            new Tcl.Domain.Scenes.Scene
                            {
                                Name = testSceneName,
                                Actions = actions
                            }
                        }
                    },
                    HashFunction = _crcService.GetCrc32
                };

                var multiData = _tclService.ConvertTestConfiguration(inputModel);
                if (multiData == null)
                    return;
                // Only the sector named in the test item's header is cleared before it is written.
                _snapService.ClearSector(multiData.Header.SectorIndex);
                byte[] content = _binarySerializeService.Serialize(multiData, true, false);
                UpdateMultiDataCrc(content);
                _snapService.WriteSector(multiData.Header.SectorIndex, content);
                _snapService.RunScene(testSceneName);

            }, !isMiniProg, isMiniProg);
        }

        /// <summary>
        /// Patches the header of a serialized multi-data buffer in place. The CRC32 is computed
        /// with the header size as its second argument, and the length field gets the byte count
        /// that follows that header; for example, a 300-byte buffer with a 40-byte header stores
        /// 260. The length is cast to ushort, so only its low 16 bits are stored.
        /// </summary>
        private void UpdateMultiDataCrc(byte[] content)
        {
            uint crcValue = _crcService.GetCrc32(content, MultiDataHeader.SizeWithoutPartsDesc);
            int length = content.Length - MultiDataHeader.SizeWithoutPartsDesc;
            content.Replace(MultiData.DataLengthIndex, ((ushort)length).ToBytes());
            content.Replace(MultiData.CrcIndex, crcValue.ToBytes());
        }

        /// <summary>
        /// Rebuilds one configuration from the panel's smart-home sectors, numbered 1 to
        /// smartHomeSectorsCount. Only sectors that the sector info marks as valid are read, and
        /// each holds multi-data whose ApplicationData is JSON with enums as strings. Sectors whose
        /// configuration has the debug version are skipped, and the rules and scenes of the rest
        /// are appended in sector order. _feedbackModel must already be assigned, because progress
        /// is reported to it.
        /// </summary>
        public Application.Core.Tcl.Domain.Configuration.SmartHomeConfiguration ReadSmartHomeConfiguration(int smartHomeSectorsCount)
        {
            Application.Core.Tcl.Domain.Configuration.SmartHomeConfiguration result = new Application.Core.Tcl.Domain.Configuration.SmartHomeConfiguration();
            var sectorsInfo = _snapService.GetSectorsInfo();
            for (byte i = 1; i <= smartHomeSectorsCount; i++)
            {
                if (sectorsInfo.IsScriptValid(i))
                {
                    // Progress is the sector index over the count; for example, sector 2 of 8
                    // shows 25%. Invalid sectors send no update.
                    ChangePercentProgress(i, smartHomeSectorsCount);
                    byte[] data = _snapService.ReadSector(i);
                    if (data != null)
                    {
                        // The binary deserialization sits outside the try block, so only errors
                        // from the JSON step below are caught and logged for each sector.
                        var multiData = _binarySerializeService.Deserialize<MultiData>(data, true);
                        try
                        {
                            var configuration = JsonConvert.DeserializeObject<SmartHomeConfiguration>(multiData.ApplicationData, new JsonSerializerSettings
                            {
                                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                                Converters = new List<JsonConverter> { new StringEnumConverter() }
                            });
                            if (configuration.Version == SmartHomeConfiguration.DebugVersion)
                                continue;

                            foreach (var rule in configuration.Rules)
                            {
                                result.Rules.Add(rule);
                            }
                            foreach (var scene in configuration.Scenes)
                            {
                                result.Scenes.Add(scene);
                            }
                        }
                        catch(Exception ex)
                        {
                            _logger.Error($"Cannot deserialize rule {i}: {ex}");
                        }
                    }
                }
            }
            // The bar ends at 100% even when no sector was valid.
            _feedbackModel.ChangeProgressValue(100);
            return result;
        }
    }
}
