/*
 * Runs device operations over the OSM channel by setting up an OsmCommandClient with callbacks and
 * blocking the caller until the client finishes or a watchdog timer expires. Each public operation
 * does the same steps in order. It reads connection parameters from the settings service and
 * builds an OsmClientActions set whose delegates write into locals captured by the caller. It then
 * replaces the shared step timer and starts the client on a Task through CreateOSMClientThread.
 * The caller polls every 100 ms until the Finished callback clears its wait flag or TimeoutOccured
 * sets _stepTimeout, while the client's Alive callback restarts the timer. After the wait, an
 * exception reported through Finished is rethrown, a cancellation becomes
 * OperationCanceledException, and otherwise the collected data is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Exceptions;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Services.ConnectionService;
using Application.Core.Tcl.Domain.Configuration;
using Attributes = Application.Core.Domain.Device.DeviceInfo;
using Application.Core.Tcl.Domain.Actions;
using NLog;
using System.Timers;
using Action = System.Action;
using Timer = System.Timers.Timer;
using Application.Core.Utils;

namespace Application.Core.Services
{
	/// <summary>
	/// All operations share one timer, one timeout flag, one client and one token source held in
	/// instance fields, and starting a new operation terminates the client of the previous one.
	/// </summary>
	public class OsmConnectionService : IConnectionService
	{
		private readonly IDeviceService _deviceService;
		
		private readonly IMemoryMapService _memoryMapService;

		private readonly IUserService _userService;

		private readonly IAppConfigurationService _appSettings;

		private readonly ISnapService _snapService;

		private readonly ISmartDeviceService _smartDeviceService;

		private readonly IWirelessDeviceService _wirelessDeviceService;

		private readonly IFirmwareService _firmwareService;

		private readonly Logger _logger;

		/// <summary>
		/// Per-step watchdog interval in milliseconds, one minute; the per-step timers below are
		/// created with the same value written as the literal 60000.0.
		/// </summary>
		private const int TimeoutStep = 60000;

		/// <summary>
		/// Three minutes, the same value as the 180000.0 literal used for the history timer in
		/// ReadEventsHistory.
		/// </summary>
		private const int TimeoutHistory = 180000;

		/// <summary>
		/// Replaced at the start of every operation; TimeoutOccured and RestartTimer act on
		/// whichever instance the field holds at that moment.
		/// </summary>
		private Timer _stepTimer;

		/// <summary>
		/// Set from the timer's Elapsed handler, which System.Timers.Timer raises on a thread-pool
		/// thread, and polled by the waiting loops; RestartTimer clears it.
		/// </summary>
		private bool _stepTimeout;

		/// <summary>
		/// Handed to the next OsmCommandClient when it is constructed and then replaced;
		/// CreateOSMClientThread shows how the two sources relate.
		/// </summary>
		private CancellationTokenSource _threadAnswerToken = new CancellationTokenSource();

		private Thread _osmClientThread;

		/// <summary>
		/// The client of the most recent operation; the operation methods set extra properties on
		/// it right after CreateOSMClientThread returns.
		/// </summary>
		private OsmCommandClient.OsmCommandClient _osmCommandClient;

		/// <summary>
		/// The timer made here is not started, and System.Timers.Timer defaults to AutoReset true;
		/// every operation replaces it before use.
		/// </summary>
		public OsmConnectionService(IDeviceService deviceService, IMemoryMapService memoryMapService, IWirelessDeviceService wirelessDeviceService, IUserService userService, ICryptographyService cryptographyService, IAppConfigurationService appSettings, ISnapService snapService, ISmartDeviceService smartDeviceService, IFirmwareService firmwareService)
		{
			_deviceService = deviceService;
			_memoryMapService = memoryMapService;
			_userService = userService;
			_appSettings = appSettings;
			_snapService = snapService;
			_smartDeviceService = smartDeviceService;
			_wirelessDeviceService = wirelessDeviceService;
			_firmwareService = firmwareService;
			_logger = LogManager.GetCurrentClassLogger();
			// The initial timer is subscribed to TimeoutOccured, as is each replacement.
			_stepTimer = new Timer(60000.0);
			_stepTimer.Elapsed += TimeoutOccured;
		}

		/// <summary>
		/// Reads the panel's configuration, users, modules and wireless or SnapL devices over OSM
		/// and assembles them into a new IDevice. The callbacks run on the client's task and fill
		/// the locals declared inside the delegate, so any callback that never fires leaves its
		/// default: an empty Config, empty lists, or DeviceType.None.
		/// </summary>
		public IDevice ReadConfiguration(ReadMemoryInputModel inputModel)
		{
			IDevice device = null;
			DeviceAttributesSet deviceAttributes = null;
			bool isCancelled = false;
			Exception exception = null;
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				// A missing serial number is replaced by "0" on the object returned by the
				// settings service before it reaches the client; every operation below does the
				// same.
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				Config config = new Config();
				DeviceType deviceType = DeviceType.None;
				DeviceModules deviceModules = new DeviceModules();
				ICollection<User> users = new List<User>();
				DevicesSet devices = new DevicesSet();
				ICollection<WirelessDevice> detectors = new List<WirelessDevice>();
				ICollection<WirelessDevice> remoteControllers = new List<WirelessDevice>();
				ICollection<WirelessDevice> wirelessOutputs = new List<WirelessDevice>();
				// Polled by the loop below; only the Finished callback clears it.
				bool wait = true;
				IDevice connectedDevice = null;
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					OnDeviceAttributes = delegate(DeviceAttributesSet attributes)
					{
						deviceAttributes = attributes;
						// GetDevice picks the device model from the attributes; its Type is kept
						// for CreateNewDevice, and the feedback object is told which steps this
						// model has.
						connectedDevice = GetDevice(attributes);
						deviceType = connectedDevice.Type;
						inputModel.ConnectionFeedback.UpdateDeviceSteps(connectedDevice);
						return connectedDevice;
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					OnConfigRead = delegate(byte[] configData, bool cancelled)
					{
						// A cancelled read leaves config as the empty Config created above.
						if (!cancelled)
						{
							config = _memoryMapService.Deserialize(configData);
						}
					},
					OnGetDevices = delegate(DevicesSet info)
					{
						devices = info;
					},
					OnGetDetectorsAndSirens = delegate(string info)
					{
						ICollection<WirelessDevice> wirelessDevices = _wirelessDeviceService.ConvertToWirelessDevices(info);
						// Detectors and sirens arrive as one text payload. The converted list is
						// split by IsDetector and by the Siren type, so an entry matching neither
						// is dropped and one matching both lands in both lists.
						foreach (WirelessDevice detector in from w in wirelessDevices
							where _wirelessDeviceService.IsDetector(w)
							select w)
						{
							detectors.Add(detector);
						}
						foreach (WirelessDevice siren in from w in wirelessDevices
							where w.Type == WirelessDeviceType.Siren
							select w)
						{
							wirelessOutputs.Add(siren);
						}
					},
					OnGetKeyfobs = delegate(string info)
					{
						// Keyfobs replace the list as a whole rather than being appended.
						remoteControllers = _wirelessDeviceService.ConvertToWirelessDevices(info);
					},
					OnGetHWModules = delegate(DeviceModules modules)
					{
						if (modules != null)
						{
							deviceModules = modules;
						}
					},
					OnGetUsers = delegate(byte[] nvTableData)
					{
						// Reads deviceAttributes stored by OnDeviceAttributes, so this callback
						// relies on the attributes having arrived first; a null nvTableData keeps
						// the empty user list.
						uint value = deviceAttributes.Value(Attributes.ScmdIdSerial);
						if (nvTableData != null)
						{
							// The NV table version and serial from the attributes are passed to
							// the decoder; connectedDevice is cast with as, which yields null when
							// the model does not implement ITalrolorDevice.
							users = _userService.DeserializeUsersFromNVTable(nvTableData, deviceAttributes.Value(Attributes.ScmdIdNvtableVersion), value, connectedDevice as ITalrolorDevice);
							_logger.Info("Deserialized users: " + users.Count);
						}
					},
					CancelToken = inputModel.Token,
					Finished = delegate(bool cancelled, Exception ex)
					{
						// Ends the wait loop and hands back the cancellation and error state to
						// the code after the loop.
						wait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					Alive = RestartTimer
				};
				// Each job replaces the shared timer. The replacement is wired to
				// TimeoutOccured like the timer created in the constructor.
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				// Clears any timeout flag left over from a previous operation before the new
				// client starts.
				RestartTimer();
				// The client's task starts inside this call, so the timer is set up first.
				CreateOSMClientThread(actions, OsmClientWorkingMode.Read, osmConnectionParams, null, null);
				// Overrides the value CreateOSMClientThread set from its default argument, false,
				// after the task has already started.
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				// Ends when Finished runs or the watchdog fires. A timeout sets neither
				// isCancelled nor exception, so the block below still runs with whatever the
				// callbacks stored.
				while (wait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
				if (!isCancelled && exception == null)
				{
					try
					{
						// SnapL-capable panels get their devices from the DevicesSet items; other
						// panels get the detector, keyfob and siren lists built from the wireless
						// payloads.
						if (connectedDevice.Properties.Support.SnapL)
						{
							device = _deviceService.CreateNewDevice(new CreateNewDeviceInputData
							{
								DeviceType = deviceType,
								AuthorizationType = AuthorizationType.Admin,
								SerialNumber = deviceAttributes.Value(Attributes.ScmdIdSerial),
								Firmware = deviceAttributes.Value(Attributes.FirmwareVersion),
								Hardware = deviceAttributes.Value(Attributes.ScmdIdBoardVer),
								Config = config,
								Users = users
							}, devices.Items);
						}
						else
						{
							device = _deviceService.CreateNewDevice(new CreateNewDeviceInputData
							{
								DeviceType = deviceType,
								AuthorizationType = AuthorizationType.Admin,
								SerialNumber = deviceAttributes.Value(Attributes.ScmdIdSerial),
								Firmware = deviceAttributes.Value(Attributes.FirmwareVersion),
								Hardware = deviceAttributes.Value(Attributes.ScmdIdBoardVer),
								Config = config,
								Detectors = detectors,
								RemoteControllers = remoteControllers,
								Sirens = wirelessOutputs,
								Users = users
							});
						}
						// Modules come from OnGetHWModules, or stay the empty DeviceModules if
						// none were reported.
						device.Modules = deviceModules;
					}
					catch (Exception ex)
					{
						// Stored so it is rethrown after TryDoingAction returns; TryDoingAction
						// only logs what escapes the delegate.
						exception = ex;
					}
				}
			});
			// Errors take precedence over cancellation. Both are checked outside TryDoingAction so
			// they reach the caller instead of being logged there.
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
			return device;
		}

		/// <summary>
		/// Awaits the feedback function; callers block on the returned task with .Result from the
		/// client thread.
		/// </summary>
		private async Task<OsmDataModel> GetOsmData(Exception ex, Func<Exception, Task<OsmDataModel>> dataFunc)
		{
			return await dataFunc(ex);
		}

		/// <summary>
		/// Same pattern as GetOsmData, for the password prompt.
		/// </summary>
		private async Task<string> GetOsmPassword(Func<Task<string>> passwordFunc)
		{
			return await passwordFunc();
		}

		/// <summary>
		/// Builds the summary passed to OnDeviceBasicInfoReceived during a history read. Firmware,
		/// board version and serial are text attributes converted with Converters.HexToUInt. The
		/// serial is then written back as decimal text with ToString, and the two version numbers
		/// are looked up through the firmware service and parsed. int.Parse on the Reserv18
		/// attribute throws FormatException for non-numeric text.
		/// </summary>
		private DeviceBasicInfo GetDeviceBasicInfo(DeviceAttributesSet attributes)
		{
			uint firmwareValue = Application.Core.Utils.Converters.HexToUInt(attributes.GetStr(Application.Core.Domain.Device.DeviceInfo.FirmwareVersion));
			uint hardwareValue = Application.Core.Utils.Converters.HexToUInt(attributes.GetStr(Application.Core.Domain.Device.DeviceInfo.ScmdIdBoardVer));
			string serialNumber = attributes.GetStr(Application.Core.Domain.Device.DeviceInfo.ScmdIdSerial);
			int fifoVersion = int.Parse(attributes.GetStr(Application.Core.Domain.Device.DeviceInfo.Reserv18));
			return new DeviceBasicInfo
			{
				SerialNumber = Application.Core.Utils.Converters.HexToUInt(serialNumber).ToString(),
				HardwareVersion = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(hardwareValue)),
                FirmwareVersion = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(firmwareValue)),
                FifoVersion = fifoVersion
			};
		}

		/// <summary>
		/// Writes the selected parts of inputModel.Device, such as config, users and wireless
		/// devices, to the panel. DeviceWriteParams carries the flags from the input model and the
		/// access code and serial from the OSM settings.
		/// </summary>
		public void WriteConfiguration(WriteMemoryInputModel inputModel, DateTime? dateTime = null)
		{
			DeviceAttributesSet deviceAttributes = null;
			bool isCancelled = false;
			Exception exception = null;
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				bool keepWait = true;
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					IsWritingConfiguration = inputModel.ConnectionFeedback.IsWritingConfiguration,
					OnDeviceAttributes = delegate(DeviceAttributesSet attributes)
					{
						deviceAttributes = attributes;
						IDevice device = GetDevice(attributes);
						// Only models with a minimum recommended firmware are checked. The panel's
						// reported firmware string goes to the feedback prompt, and a negative
						// answer throws FirmwareIncompatibleException inside the client's
						// callback.
						if (!string.IsNullOrEmpty(device.Properties.MinimumRecommendedFirmwareVersion))
						{
							string firmwareVersion = attributes.GetStr(Attributes.FirmwareVersion);
							if (!inputModel.ConnectionFeedback.CheckFirmwareVersion(firmwareVersion, device).Result)
							{
								throw new FirmwareIncompatibleException();
							}
						}
						return device;
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					OnGetHWModules = delegate(DeviceModules modules)
					{
						if (modules != null)
						{
							// Reported modules overwrite those on the device being written.
							inputModel.Device.Modules = modules;
						}
					},
					CancelToken = inputModel.Token,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					Alive = RestartTimer
				};
				// The write sends no date and time: dateTimeValue is null and writeDateTime is
				// false.
				DeviceWriteParams writeParams = new DeviceWriteParams
				{
					operation = ReadWriteOperation.Write,
					strPIN = osmConnectionParams.AccessCode,
					strSerialNumberOrPhone = osmConnectionParams.SerialNumber,
					dateTimeValue = null,
					writeDateTime = false,
					writeUsers = inputModel.WriteUserRelated,
					writeWirelessDevices = inputModel.WriteDevices,
					writeConfiguration = inputModel.WriteConfig,
					configurationReReadSkip = inputModel.ConfigurationReReadSkip
				};
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				RestartTimer();
				// Write mode takes both the write parameters and the device whose data is sent.
				CreateOSMClientThread(actions, OsmClientWorkingMode.Write, osmConnectionParams, writeParams, inputModel.Device);
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
		}

		/// <summary>
		/// Streams the event history. Sectors and history info go straight to the input model's
		/// callbacks as they arrive, so nothing is collected here and the method returns nothing.
		/// </summary>
		public void ReadEventsHistory(ReadHistoryInputModel inputModel)
		{
			IDevice connectedDevice = null;
			DeviceAttributesSet deviceAttributes = null;
			bool isCancelled = false;
			Exception exception = null;
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				bool keepWait = true;
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					OnDeviceAttributes = delegate(DeviceAttributesSet attributes)
					{
						deviceAttributes = attributes;
						connectedDevice = GetDevice(attributes);
						// Basic info is built inside the attributes callback, and its Type is
						// taken from the resolved model.
						DeviceBasicInfo deviceBasicInfo = GetDeviceBasicInfo(attributes);
						deviceBasicInfo.Type = connectedDevice.Type;
						inputModel.OnDeviceBasicInfoReceived?.Invoke(deviceBasicInfo);
						return connectedDevice;
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					GetEfifoSyslogPageSize = (uint version) => _deviceService.GetEfifoSyslogPageSize((int)version),
					OnHistorySectorReceived = inputModel.OnHistorySectorReceived,
					OnHistoryInfoReceived = inputModel.OnHistoryInfoReceived,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					CancelToken = inputModel.Token,
					Alive = RestartTimer
				};
				_stepTimer.Dispose();
				// History uses a three-minute watchdog that fires once (AutoReset false), and each
				// Alive call starts the countdown again.
				_stepTimer = new Timer(180000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = false;
				RestartTimer();
				// Here the first-try flag is passed as an argument instead of being set on the
				// client afterwards.
				CreateOSMClientThread(actions, OsmClientWorkingMode.History, osmConnectionParams, null, null, null, inputModel.IsFirstTryConnection);
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
		}

		/// <summary>
		/// Uploads inputModel.FirmwareData to the panel in Firmware mode; the client gets the
		/// update code through OnGetFirmwareUpdateCode.
		/// </summary>
		public void UpdateFirmware(FirmwareUpdateInputModel inputModel)
		{
			DeviceAttributesSet deviceAttributes = null;
			bool isCancelled = false;
			Exception exception = null;
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				bool keepWait = true;
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					OnDeviceAttributes = delegate(DeviceAttributesSet attributes)
					{
						deviceAttributes = attributes;
						IDevice device = GetDevice(attributes);
						// The version checked is that of the firmware image being uploaded, read
						// with GetFirmwareVersion, not the panel's current version. A null device
						// skips the check and is returned as is.
						if (device != null && !string.IsNullOrEmpty(device.Properties.MinimumRecommendedFirmwareVersion))
						{
							string firmwareVersion = _firmwareService.GetFirmwareVersion(inputModel.FirmwareData);
							if (!inputModel.ConnectionFeedback.CheckFirmwareVersion(firmwareVersion, device).Result)
							{
								throw new FirmwareIncompatibleException();
							}
						}
						return device;
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					CancelToken = inputModel.Token,
					Alive = RestartTimer,
					OnGetFirmwareUpdateCode = () => inputModel.FirmwareCode
				};
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				RestartTimer();
				CreateOSMClientThread(actions, OsmClientWorkingMode.Firmware, osmConnectionParams, null, inputModel.Device, inputModel.FirmwareData);
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
		}

		/// <summary>
		/// These operations throw NotSupportedException on the OSM channel for every input.
		/// </summary>
		public void RestoreDefaults(WriteMemoryInputModel inputModel)
		{
			throw new NotSupportedException();
		}

		public KeeloqFrameSBase GetWirelessDeviceSerialNumber(ConnectionInputModel inputModel)
		{
			throw new NotSupportedException();
		}

		public void RegisterWirelessDevice(ConnectionInputModel inputModel, WirelessDeviceBase wirelessDeviceBase)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Stores the parameters that each operation later reads through GetOsmConnectionParams.
		/// </summary>
		public void SetOsmParams(OsmDeviceConnection osmDeviceConnection)
		{
			_appSettings.SetOsmConnectionParams(osmDeviceConnection);
		}

		/// <summary>
		/// Runs an operation body and returns whether it completed without throwing. Exceptions
		/// thrown by the body itself, including OperationCanceledException, are logged and not
		/// rethrown. Errors reported through the client's Finished callback travel in the caller's
		/// captured variables instead.
		/// </summary>
		private bool TryDoingAction(Action action)
		{
			bool result = false;
			try
			{
				action();
				return true;
			}
			catch (OperationCanceledException)
			{
				_logger.Error(Resource.OperationWasCancelled);
				return result;
			}
			catch (Exception e)
			{
				_logger.Error(e.Message);
				return result;
			}
			finally
			{
				// With no arguments this binds to the private parameterless EndConnection, whose
				// body is empty. It does not bind to the public overload with an optional
				// parameter, which throws NotSupportedException.
				EndConnection();
			}
		}

		private void EndConnection()
		{
		}

		/// <summary>
		/// Elapsed handler, raised on a thread-pool thread; it raises the flag the waiting loops
		/// watch and retires the current timer.
		/// </summary>
		private void TimeoutOccured(object sender, ElapsedEventArgs e)
		{
			_stepTimeout = true;
			_stepTimer.Stop();
			_stepTimer.Dispose();
		}

		/// <summary>
		/// Stop followed by Start makes a System.Timers.Timer count its full interval again, so the
		/// deadline moves forward with each call.
		/// </summary>
		private void RestartTimer()
		{
			_stepTimeout = false;
			_stepTimer.Stop();
			_stepTimer.Start();
		}

		/// <summary>
		/// Stops any previous client, then builds a new one for the given mode and runs its
		/// ThreadTask on a new Task. The client is constructed with the token source held before
		/// this call. The task runs under the token of a fresh source stored afterwards, which the
		/// next call hands to the next client.
		/// </summary>
		private void CreateOSMClientThread(OsmClientActions actions, OsmClientWorkingMode threadWorkingMode, OsmDeviceConnection gprs, DeviceWriteParams writeParams, IDevice device, byte[] firmwareData = null, bool isFirstTryConnection = false)
		{
			if (_osmCommandClient != null)
			{
				// Terminate and ThreadTaskStop are both called on the old client before it is
				// replaced.
				_osmCommandClient.Terminate();
				_osmCommandClient.ThreadTaskStop();
			}
			_osmCommandClient = new OsmCommandClient.OsmCommandClient(actions, gprs, writeParams, device, firmwareData, threadWorkingMode, _snapService, _memoryMapService, _threadAnswerToken);
			// Defaults to false unless the caller passes the flag; most callers set it again after
			// this method returns.
			_osmCommandClient.AskForOsmData = isFirstTryConnection;
			_threadAnswerToken = new CancellationTokenSource();
			Task task = new Task(_osmCommandClient.ThreadTask, _threadAnswerToken.Token);
			task.Start();
		}

		/// <summary>
		/// Resolves the device model from four text attributes: product id, product version,
		/// soft-module hash and flash size. The final true is passed through to
		/// GetDeviceUsingBasicInfo.
		/// </summary>
		private IDevice GetDevice(DeviceAttributesSet attributes)
		{
			string parameterString = attributes.GetStr(Attributes.ScmdIdProdId);
			string parameterString2 = attributes.GetStr(Attributes.ScmdIdProdVer);
			string parameterStrHashData = attributes.GetStr(Attributes.ScmdIdSnapSoftModules);
			string parameterString3 = attributes.GetStr(Attributes.ScmdIdFlashSize);
			return _deviceService.GetDeviceUsingBasicInfo(parameterString, parameterString2, parameterStrHashData, parameterString3, true);
		}

		/// <summary>
		/// Step lists come from ConnectionStepsHelper for the OSM channel.
		/// </summary>
		public ConnectionSteps GetConnectionSteps(ConnectionTaskType taskType, IDevice device = null)
		{
			return ConnectionStepsHelper.GetConnectionSteps(ConnectionStepsHelper.ConnectionChannel.OSM, taskType, device);
		}

		/// <summary>
		/// Reads the sections of one smart device identified by id. The result is replaced by
		/// whatever OnGetSmartDevice delivers and stays an empty list if it never runs.
		/// </summary>
		public ICollection<SectionValue> ReadSmartDeviceData(ReadMemoryInputModel inputModel, uint id, ICollection<int> advancedParams)
		{
			bool isCancelled = false;
			Exception exception = null;
			bool keepWait = true;
			ICollection<SectionValue> result = new List<SectionValue>();
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					CancelToken = inputModel.Token,
					OnDeviceAttributes = (DeviceAttributesSet attributes) => GetDevice(attributes),
					OnGetSmartDevice = delegate(ICollection<SectionValue> sections)
					{
						result = sections;
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					Alive = RestartTimer
				};
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				RestartTimer();
				CreateOSMClientThread(actions, OsmClientWorkingMode.SmartRead, osmConnectionParams, null, null);
				// The target id and read mode are set on the client after its task has started.
				_osmCommandClient.SmartDeviceSingleRead = id;
				_osmCommandClient.Mode = inputModel.Mode;
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
			return result;
		}

		/// <summary>
		/// Sends the given sections to one smart device; they are set on the client as
		/// SmartDeviceSingleWrite after its task starts.
		/// </summary>
		public void WriteSmartDeviceData(WriteMemoryInputModel inputModel, ICollection<SectionValue> deviceSections)
		{
			bool isCancelled = false;
			Exception exception = null;
			bool keepWait = true;
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					CancelToken = inputModel.Token,
					OnDeviceAttributes = (DeviceAttributesSet attributes) => GetDevice(attributes),
					OnGetHWModules = delegate(DeviceModules modules)
					{
						if (modules != null)
						{
							inputModel.Device.Modules = modules;
						}
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					Alive = RestartTimer
				};
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				RestartTimer();
				CreateOSMClientThread(actions, OsmClientWorkingMode.SmartWrite, osmConnectionParams, null, null);
				_osmCommandClient.SmartDeviceSingleWrite = deviceSections;
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
		}

		public object RemoveDevices(WriteMemoryInputModel inputModel, ICollection<int> deviceIds, SnapL_DeviceType deviceTypes)
		{
			throw new NotSupportedException();
		}

		public bool WriteSwitchMode(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode, SnapL_DeviceType deviceType)
		{
			throw new NotSupportedException();
		}

		public SmartDevicesDetectModel WritePairUnpairSmart(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The public overload with a parameter throws NotSupportedException; TryDoingAction calls
		/// the private parameterless one.
		/// </summary>
		public void EndConnection(bool isSetDiagnosticModeRequest = true)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Re-reads the panel's smart devices and converts each reported DeviceSnapL into a
		/// SmartDevice from its sections, in the order the client delivered them.
		/// </summary>
		public ICollection<SmartDevice> RefreshSmartDevices(WriteMemoryInputModel inputModel)
		{
			bool isCancelled = false;
			Exception exception = null;
			bool keepWait = true;
			DevicesSet devices = new DevicesSet();
			TryDoingAction(delegate
			{
				OsmDeviceConnection osmConnectionParams = _appSettings.GetOsmConnectionParams();
				if (string.IsNullOrEmpty(osmConnectionParams.SerialNumber))
				{
					osmConnectionParams.SerialNumber = "0";
				}
				OsmClientActions actions = new OsmClientActions
				{
					UpdateStep = inputModel.ConnectionFeedback.UpdateStepNumber,
					ChangeProgressValue = inputModel.ConnectionFeedback.ChangeProgressValue,
					CancelToken = inputModel.Token,
					OnDeviceAttributes = (DeviceAttributesSet attributes) => GetDevice(attributes),
					OnGetHWModules = delegate(DeviceModules modules)
					{
						if (modules != null)
						{
							inputModel.Device.Modules = modules;
						}
					},
					OnGetOsmData = (Exception ex) => GetOsmData(ex, inputModel.ConnectionFeedback.GetOsmData).Result,
					OnGetDevices = delegate(DevicesSet info)
					{
						devices = info;
					},
					OnGetOsmPassword = () => GetOsmPassword(inputModel.ConnectionFeedback.GetOsmPassword).Result,
					Finished = delegate(bool cancelled, Exception ex)
					{
						keepWait = false;
						isCancelled = cancelled;
						exception = ex;
					},
					Alive = RestartTimer
				};
				_stepTimer.Dispose();
				_stepTimer = new Timer(60000.0);
				_stepTimer.Elapsed += TimeoutOccured;
				_stepTimer.AutoReset = true;
				RestartTimer();
				CreateOSMClientThread(actions, OsmClientWorkingMode.SmartRefresh, osmConnectionParams, null, null);
				_osmCommandClient.AskForOsmData = inputModel.IsFirstTryConnection;
				while (keepWait && !_stepTimeout)
				{
					Thread.Sleep(100);
				}
			});
			if (exception != null)
			{
				throw exception;
			}
			if (isCancelled)
			{
				throw new OperationCanceledException();
			}
			// Conversion happens only after the wait and the error checks, so a failed or
			// cancelled refresh throws before any list is built.
			List<SmartDevice> list = new List<SmartDevice>();
			foreach (DeviceSnapL deviceSnapL in devices.Items)
			{
				SmartDevice smartDevice = _smartDeviceService.CreateSmartDeviceFromSections(deviceSnapL.Sections);
				list.Add(smartDevice);
			}
			return list;
		}

		public T SendAnyPacket<T>(ConnectionInputModel inputModel, T packet) where T : SnapPacketBase
		{
			throw new NotSupportedException();
		}

		public ICollection<string> WriteSmartHomeConfiguation(SmartHomeConfiguration configuration)
		{
			throw new NotSupportedException();
		}

		public void TestSmartHomeScene(string sceneName, IEnumerable<Application.Core.Tcl.Domain.Actions.Action> actions)
		{
			throw new NotSupportedException();
		}
	}
}
