/*
 * Runs one remote session with a device through an OSM server, over TCP, as a stream of XML
 * commands. ThreadTask opens the transport and starts CommandAnalyzerThread on a task to parse
 * incoming responses. It then authorises if asked to, locates the device, reads its attributes and
 * runs one working mode through step objects that get an OsmCommandClientOperationInterface. Each
 * command is registered by sequence number in the shared communication pool before it is sent. The
 * parser thread appends answers to that pool under its lock, and the request thread later runs the
 * OnSuccess or OnError callbacks from SendCommandBlocking, ProcessResponses or
 * WaitForAllProcessed. A terminate flag, set by handlers, timeouts or Terminate, ends the waits
 * and makes blocking sends throw.
 */
namespace Application.Core.Services.OsmCommandClient
{
    using Application.Core.Domain;
    using Application.Core.Domain.Connection;
    using Application.Core.Domain.Device;
    using Application.Core.Domain.Snap.Packets;
    using Application.Core.Exceptions;
    using Application.Core.Models;
    using Application.Core.Resources;
    using System;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.Threading;
    using System.Xml;
    using Application.Core.Services;
    using NLog;
    using System.Runtime.Serialization.Json;
    using Application.Core.Utils;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Security.Cryptography;

    public class OsmCommandClient : IOsmCommandClient
    {
        /// <summary>
        /// Time limit in milliseconds. SendCommandBlocking applies it to each command, and
        /// WaitForAllProcessed uses it as the default limit measured from the last new answer.
        /// </summary>
        public const int SERVER_ANSWER_TIMEOUT = 50000;

        /// <summary>
        /// Multi-packet count passed to the configuration and users read steps; history reads use
        /// HistoryReadMultiPackets instead.
        /// </summary>
        public const int ReadMultiPackets = 8;
        public const int HistoryReadMultiPackets = 12;

        /// <summary>
        /// Result of one pass over the pool by CommandsAllProcessed: allProcessed is false if any
        /// entry still has actions not done, and newAnswer tells whether callbacks ran.
        /// </summary>
        private struct QueueStatus
        {
            public bool allProcessed;
            public bool newAnswer;
        }

        /// <summary>
        /// Connector states reported by the OSM. Each connectors query replaces them, and they are
        /// passed to RemoteCommand_QueryDevices.GetResponse.
        /// </summary>
        private List<OsmConnector> _connectors = new List<OsmConnector>();
        private string _strAuthChallenge = "";
        /// <summary>
        /// Password used in the latest authorisation attempt; cleared at the start of each
        /// ThreadTask.
        /// </summary>
        private string _strLastAuthPassUsed = "";
        /// <summary>
        /// Token source the parser task is started with; ThreadTaskStop cancels it.
        /// </summary>
        private CancellationTokenSource _threadAnswerToken;
        private Task _threadAnswer;
        private OsmDeviceConnection _gprs;
        private IDevice _device;
        /// <summary>
        /// Session-wide stop flag, set by SetTerminate and cleared by ResetTerminate. Waits end
        /// when it is set, and SendCommandBlocking throws if it is set after a command.
        /// </summary>
        private bool _bTerminate;
        private INetConnection _transport;
        private OsmResponseParser _parser;
        private byte[] _bytesFirmware;
        private OsmClientWorkingMode _threadWorkingMode;
        /// <summary>
        /// Set only after ThreadTask has finished its mode and closed the stream. Once set, parser
        /// and session errors are no longer treated as connection failures, and Terminate does
        /// nothing.
        /// </summary>
        private bool _bIsFinishedRequestThread;
        private bool _bIsTerminateFunctionRun;             // В один момент времени Terminate должно выполняться только в одном потоке
        private bool _bIsTerminateFunctionMessageShown;   // Сообщение "Соединение оборвано" показывается только один раз
        private DeviceAttributesSet _deviceAttributes;

        /// <summary>
        /// Sent commands keyed by sequence number, together with their response actions. The parser
        /// thread writes to it and the request thread reads it, and both lock on this object.
        /// </summary>
        private OsmCommunicationPool _communicationPool = new OsmCommunicationPool();

        private DeviceWriteParams _writeParams;
        private OsmClientActions _actions;
        private Logger _log;

        private ISnapService _snapService;
        private IMemoryMapService _memoryMapService;

        private OsmRemoteCommandBuilder _remoteCommandsBuilder;

        #region Remote command parser thread

        /// <summary>
        /// Body of the parser task: Parse blocks while reading responses from the transport and
        /// hands each packet to OnResponseReceived. An exception during an intended shutdown
        /// (terminate flag set or session already finished) is swallowed. Otherwise the client is
        /// terminated and the exception is rethrown after the parser reference has been cleared.
        /// </summary>
        private void CommandAnalyzerThread()
        {
            Exception exception = null;

            try
            {
                _parser = new OsmResponseParser(_transport);
                // The callback is wired before Parse starts, so that no packet is read without a
                // handler.
                _parser.OnResponseReceivedEvent = OnResponseReceived;
                _parser.Parse();
            }
            catch (XmlException ex)
            {
                if (!_bTerminate && !_bIsFinishedRequestThread)
                {
                    ex.Source = "XML Parser";
                    Terminate();
                    exception = ex;
                }
            }
            catch (Exception ex)
            {
                if (!_bTerminate && !_bIsFinishedRequestThread)
                {
                    ex.Source = "XML Parser";
                    Terminate();
                    exception = ex;
                }
            }
            finally
            {
                ParserToNull();
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Runs on the parser thread; each message in the packet is classified and recorded on its
        /// own.
        /// </summary>
        protected void OnResponseReceived(OsmPacket packet)
        {
            int len = packet.MessageList.Count;
            for (int i = 0; i < len; i++)
            {
                OnMsgReceived(packet.MessageList[i]);
            }
        }

        /// <summary>
        /// Maps a message to a command result. A non-empty ErrorCode gives CommandError, a Status
        /// is parsed into the enum, and a message with neither counts as Send, which is the only
        /// result DoActionOnResponse treats as success.
        /// </summary>
        protected void OnMsgReceived(OsmMessage msg)
        {
            int sq = msg.Sq;

            var commandResult = OsmALCommandResult.None;

            var unparsableError = !string.IsNullOrEmpty(msg.ErrorCode);

            if (unparsableError)
            {
                commandResult = OsmALCommandResult.CommandError;

                OsmCommandError enErrorCode = OsmCommandError.None;
                int intErrorCode = 0;
                // A code that is not numeric leaves intErrorCode at 0; "010" parses to 10.
                int.TryParse(msg.ErrorCode, out intErrorCode);
                try
                {
                    enErrorCode = (OsmCommandError)intErrorCode;
                }
                catch { }

                try
                {
                    msg.ErrorMessage = string.Format(Resource.OsmCommandResultCommandErrorTemplate, intErrorCode.ToString(), enErrorCode.ToString(), msg.ErrorDesc);
                }
                catch
                {
                    msg.ErrorMessage = "(error creating descriptive message)";
                }
            }
            else if (!string.IsNullOrEmpty(msg.Status))
            {
                // Spaces are removed and case is ignored, so a status of "send no ack" becomes
                // SendNoAck.
                Enum.TryParse(msg.Status.Replace(" ", ""), true, out commandResult);
                msg.ErrorMessage = GenerateCommandResultErrorMessage(commandResult);
            }
            else
            {
                commandResult = OsmALCommandResult.Send;
            }

            // This only records the result; the callbacks run later on the thread that processes
            // the pool.
            CommandStatusProcessResponse(sq, commandResult, msg);
        }

        /// <summary>
        /// Results not listed in the switch, such as Send and CommandError, give an empty string.
        /// </summary>
        private string GenerateCommandResultErrorMessage(OsmALCommandResult value)
        {
            var result = "";
            switch (value)
            {
                case OsmALCommandResult.None:
                    result = Resource.None;
                    break;
                case OsmALCommandResult.NotSend:
                    result = Resource.OsmCommandResultNotSend;
                    break;
                case OsmALCommandResult.NotSendMsgTooLong:
                    result = Resource.OsmCommandResultNotSendMsgTooLong;
                    break;
                case OsmALCommandResult.QueueFull:
                    result = Resource.OsmCommandResultQueueFull;
                    break;
                case OsmALCommandResult.SendNoAck:
                    result = Resource.OsmCommandResultSendNoAck;
                    break;
            }
            return result;
        }
        #endregion

        #region Constructors and terminate
        /// <summary>
        /// The constructor only stores its inputs and resets state; no connection is made until
        /// ThreadTask runs. The given token source is the one the parser task starts with and
        /// ThreadTaskStop cancels.
        /// </summary>
        public OsmCommandClient(OsmClientActions actions, OsmDeviceConnection gprs, DeviceWriteParams writeParams, IDevice device, byte[] bytesFirmware, OsmClientWorkingMode threadWorkingMode, ISnapService snapService, IMemoryMapService memoryMapService, CancellationTokenSource cancellationToken)
        {
            ThreadTaskStop();
            ResetTransport();
            ResetTerminate();

            ParserToNull();

            _snapService = snapService;
            _memoryMapService = memoryMapService;

            _gprs = new OsmDeviceConnection(gprs);
            _actions = actions;
            _device = device;
            _bytesFirmware = bytesFirmware;
            _threadWorkingMode = threadWorkingMode;

            _bIsFinishedRequestThread = false;
            _bIsTerminateFunctionRun = false;
            _bIsTerminateFunctionMessageShown = false;
            _writeParams = writeParams;

            _threadAnswerToken = cancellationToken;

            _log = LogManager.GetCurrentClassLogger();
        }

        private void SetTerminate()
        {
            _bTerminate = true;
        }

        private bool IsTerminated()
        {
            // Unlike checking _bTerminate alone, this also reports a cancellation requested
            // through the actions' token. It returns false when _actions is null and the flag is
            // clear.
            return _bTerminate || (_actions?.CancelToken.IsCancellationRequested ?? false);
        }

        private void ResetTerminate()
        {
            _bTerminate = false;
            _bIsTerminateFunctionMessageShown = false;
        }

        /// <summary>
        /// Закрывает соединение
        /// </summary>
        private void ResetTransport()
        {
            if (_transport != null)
            {
                _transport.Close();
                _transport = null;
            }
        }

        private void ParserToNull()
        {
            _parser = null;
        }

        /// <summary>
        /// Cancels the parser task token, asks the parser to stop, and polls every 10 ms until the
        /// parser stops working or the parser task clears its reference.
        /// </summary>
        public void ThreadTaskStop()
        {
            _threadAnswerToken?.Cancel();
            if (_parser != null)
            {
                _parser.Terminate = true;
                while (_parser?.IsWorking ?? false)
                {
                    Thread.Sleep(10);
                }
            }
        }
        #endregion


        /// <summary>
        /// Bundles the builder, the callbacks and the pool-handling methods so that step classes
        /// can send commands and wait for answers. ThreadTask fills in DeviceAttributes later, once
        /// they have been read.
        /// </summary>
        private OsmCommandClientOperationInterface GetCommandsInterface(OsmRemoteCommandBuilder _remoteCommandsBuilder)
        {
            return new OsmCommandClientOperationInterface
            {
                CommandBuilder = _remoteCommandsBuilder,
                Actions = _actions,
                Log = _log,

                ClearCommandAnswerWaitingPool = ClearCommandAnswerWaitingPool,
                WaitForAllProcessed = () => WaitForAllProcessed(),
                SendCommandAsync = SendCommandAsync,
                SendCommandBlocking = SendCommandBlocking,
                ProcessResponses = () => ProcessResponses(),
                SetTerminate = SetTerminate,
                IsTerminated = IsTerminated
            };
        }

        /// <summary>
        /// Runs a whole session on the calling thread and returns only when the session ends. The
        /// working mode, and the smart-device properties for the smart modes, must be set before
        /// the call.
        /// </summary>
        public void ThreadTask(Object state)
        {
            Exception saveException = null;
            try
            {
                ResetTerminate();

                _bIsFinishedRequestThread = false;
                _strLastAuthPassUsed = "";

                _remoteCommandsBuilder = new OsmRemoteCommandBuilder(_gprs.AnalyzerName, _gprs.SerialNumber, _gprs.DeviceType, 1);
                var _operationsInterface = GetCommandsInterface(_remoteCommandsBuilder);

                _transport = new NetConnectionTcp();

                _transport.Open(_gprs);

                // The parser must be running before the first command, so that answers to the
                // blocking sends below are read.
                _threadAnswer = new Task(CommandAnalyzerThread, _threadAnswerToken.Token);
                _threadAnswer.Start();

                _actions.UpdateStep(ConnectionStep.Connecting);
                // Opens the xml_al root element that the whole session is written inside. It is
                // closed after the working mode, or in Terminate.
                _transport.Send("<?xml version=\"1.0\" encoding=\"UTF-8\"?><xml_al>");

                //Connectors
                {
                    bool passwordAuthorizationRequired = false;

                    var commandConnectorsState = _remoteCommandsBuilder.GetConnectorsState();
                    var actionsOsmConnectors = new OsmResponseActions
                    {
                        OnSuccess = (msg, data) =>
                        {
                            _log.Debug("Got connectors");
                            _connectors = msg.Connectors;
                        },
                        OnError = (msg, data) =>
                        {
                            // Error code "010" means authentication is required. This handler does
                            // not terminate, so the blocking send returns normally and Authorize
                            // runs next.
                            if (msg.ErrorCode == "010") //EACCES 010 "Authentication required
                            {
                                passwordAuthorizationRequired = true;
                            }
                            else
                            {
                                _log.Debug("Error getting connectors: " + msg.ErrorMessage);
                            }
                        }
                    };

                    SendCommandBlocking(commandConnectorsState, actionsOsmConnectors, true);

                    if (passwordAuthorizationRequired)
                    {
                        Authorize();
                    }
                }

                //Current device TCP/serial serial_port_name
                {
                    string result = "";
                    var commandListDevices = _remoteCommandsBuilder.QueryDevices(AskForOsmData);
                    var actionsListDevices = new OsmResponseActions
                    {
                        OnSuccess = (msg, data) =>
                        {
                            try
                            {
                                // A non-null result names the device source that later commands
                                // are addressed to.
                                result = RemoteCommand_QueryDevices.GetResponse(msg, _gprs, _gprs.AccessCode, _threadWorkingMode, _connectors);
                                if (result != null)
                                {
                                    _remoteCommandsBuilder.DeviceSrc = result;
                                }
                            }
                            catch (OsmConnectionDataException ex)
                            {
                                _actions.OnGetOsmData(ex.InnerException);
                                SetTerminate();
                                // Exceptions thrown in these handlers propagate out of
                                // SendCommandBlocking, because the handlers run synchronously in
                                // DoActionOnResponse; ThreadTask's catch then ends the session.
                                throw;
                            }
                        },
                        OnError = (msg, data) =>
                        {
                            _actions.OnGetOsmData(new ConnectionException());
                            SetTerminate();
                            throw new OsmConnectionDataException("Device cannot connect to OSM (SERIAL)");
                        }
                    };

                    SendCommandBlocking(commandListDevices, actionsListDevices, true);
                }

                // Without a device source no device-addressed command can be built, so the session
                // stops here.
                if (string.IsNullOrEmpty(_remoteCommandsBuilder.DeviceSrc))
                {
                    throw new OsmClientException("ERR: no connection");
                }

                IDevice deviceOnDestination = null;

                //Get device attributes
                {
                    _deviceAttributes = new StepGetAttributes().Run(_operationsInterface, _threadWorkingMode);

                    if (_actions.OnDeviceAttributes != null)
                        deviceOnDestination = _actions.OnDeviceAttributes(_deviceAttributes);
                }

                // Firmware mode goes on even for unknown or unsupported devices; every other mode
                // needs a supported device returned by OnDeviceAttributes.
                if (_threadWorkingMode != OsmClientWorkingMode.Firmware && (deviceOnDestination == null || !deviceOnDestination.Supported))
                {
                    throw new NotSupportedDeviceException(deviceOnDestination != null ? deviceOnDestination.Type : default);
                }

                _operationsInterface.DeviceAttributes = _deviceAttributes;

                // Removes the setup commands from the pool, so later pool scans only see commands
                // of the working mode.
                ClearCommandAnswerWaitingPool();

                //Request is successfully created, send

                switch (_threadWorkingMode)
                {
                    case OsmClientWorkingMode.Read:
                        ReadConfiguration(_operationsInterface, deviceOnDestination);
                        break;

                    case OsmClientWorkingMode.Write:
                        WriteConfiguration(_operationsInterface, deviceOnDestination);
                        break;

                    case OsmClientWorkingMode.Firmware:
                        UpdateFirmware(_operationsInterface);
                        break;

                    case OsmClientWorkingMode.History:
                        ReadHistory(_operationsInterface, deviceOnDestination);
                        break;

                    case OsmClientWorkingMode.SmartRead:
                        ReadSmartDevice(_operationsInterface, SmartDeviceSingleRead, Mode);
                        break;

                    case OsmClientWorkingMode.SmartWrite:
                        WriteSmartDevice(_operationsInterface, SmartDeviceSingleWrite);
                        break;

                    case OsmClientWorkingMode.SmartRefresh:
                        ReadSmartDevices(_operationsInterface);
                        break;

                    default:
                        break;
                }

                // Closes the root element; reaching this point marks the session as finished
                // normally.
                _transport.Send("</xml_al>");
                _transport.Close();

                _bIsFinishedRequestThread = true;
            }
            catch (Exception ex)
            {
                // Errors raised after a deliberate terminate, or after normal completion, keep
                // their Source and do not set the flag again.
                if (!_bTerminate && !_bIsFinishedRequestThread)
                {
                    SetTerminate();
                    ex.Source = "TCP Server";
                }

                saveException = ex;
            }
            finally
            {
                // Teardown, then the Finished callback, which gets the terminate flag and any
                // caught exception; failures in this block are swallowed.
                try
                {
                    ResetTransport();
                    ThreadTaskStop();
                    ParserToNull();

                    _actions.Finished?.Invoke(_bTerminate, saveException);
                }
                catch
                {
                }

                // Only a FirmwareUpdateException with IsWrongCode set escapes ThreadTask; every
                // other error is reported through Finished alone.
                if (saveException is FirmwareUpdateException fwUpdateEx && fwUpdateEx.IsWrongCode)
                {
                    throw fwUpdateEx;
                }
            }
        }

        /// <summary>
        /// Challenge-response login to the OSM. It gets a challenge, sends the MD5 hash of
        /// login:password:challenge, and on success queries the connectors again, since the first
        /// query was refused.
        /// </summary>
        private void Authorize()
        {
            // With no password stored, the user is asked for one through OnGetOsmPassword and the
            // session ends with WrongOsmPaswordException.
            if (_gprs.OsmPassword == null || _gprs.OsmPassword.Length == 0)
            {
                _actions.OnGetOsmPassword();
                throw new WrongOsmPaswordException();
            }

            bool authorizationOk = false;
            string challenge = "";

            var commandInitAuth = _remoteCommandsBuilder.InitAuth();
            var actionsInitAuth = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    _log.Debug("Init auth OK");
                    challenge = msg.Challenge;
                },
                OnError = (msg, data) =>
                {
                    _log.Debug("Init auth Error");
                    SetTerminate();
                }
            };

            // Type, Src and Sn are cleared on both authorisation commands, and ToXML is called
            // again once they are cleared.
            commandInitAuth.msg.Type = null;
            commandInitAuth.msg.Src = null;
            commandInitAuth.msg.Sn = null;
            commandInitAuth.ToXML();

            SendCommandBlocking(commandInitAuth, actionsInitAuth, true);
            // If InitAuth fails, its handler terminates the session and SendCommandBlocking throws
            // before this line. Otherwise the first two characters of the challenge are dropped
            // and the rest is parsed as hex.
            var challengeBytes = Converters.HexToByteArray(challenge.Substring(2), false);

            var passBytes = Converters.ToBytes(_gprs.OsmPassword);
            var loginBytes = Converters.ToBytes(_gprs.AnalyzerName);

            // The buffer holds login, ':', password, ':', challenge. For example, a 5-byte login,
            // a 4-byte password and a 16-byte challenge give 27 bytes, with the password starting
            // at index 6 and the challenge at index 11.
            var initBytes = new byte[challengeBytes.Length + passBytes.Length + loginBytes.Length + 2];

            Array.Copy(loginBytes, 0, initBytes, 0, loginBytes.Length);

            initBytes[loginBytes.Length] = (byte)':';

            Array.Copy(passBytes, 0, initBytes, loginBytes.Length + 1, passBytes.Length);

            initBytes[loginBytes.Length + 1 + passBytes.Length] = (byte)':';

            Array.Copy(challengeBytes, 0, initBytes, loginBytes.Length + 1 + passBytes.Length + 1, challengeBytes.Length);

            var cryptServiceProvider = new MD5CryptoServiceProvider();
            var md5Hash = cryptServiceProvider.ComputeHash(initBytes);

            _strLastAuthPassUsed = _gprs.OsmPassword;

            var commandAuth = _remoteCommandsBuilder.Auth(md5Hash);
            var actionsAuth = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    _log.Debug("Auth send OK");
                    string challengeResult = msg.ChallengeResult;
                    // Only the exact reply "OK" counts as authorised.
                    authorizationOk = challengeResult == "OK";
                },
                OnError = (msg, data) =>
                {
                    _log.Debug("Auth send error");
                }
            };

            commandAuth.msg.Type = null;
            commandAuth.msg.Src = null;
            commandAuth.msg.Sn = null;
            commandAuth.ToXML();

            SendCommandBlocking(commandAuth, actionsAuth, true);

            if (!authorizationOk)
            {
                _log.Debug("Auth OSM:not authorized!");

                _actions.OnGetOsmPassword();
                throw new WrongOsmPaswordException();
            }
            else
            {
                _log.Debug("Auth OSM:authorized ok");
            }

            var commandConnectorsState = _remoteCommandsBuilder.GetConnectorsState();
            var actionsOsmConnectors = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    _log.Debug("Got connectors");
                    _connectors = msg.Connectors;
                },
                OnError = (msg, data) =>
                {
                    _log.Debug("Error getting connectors: " + msg.ErrorMessage);
                    SetTerminate();
                }
            };

            // An error here terminates the session, so the blocking send throws rather than going
            // on without connector states.
            SendCommandBlocking(commandConnectorsState, actionsOsmConnectors, true);
        }

        /// <summary>
        /// Reads one smart device by the given id and mode; the callback is skipped if the session
        /// was terminated during the step.
        /// </summary>
        private void ReadSmartDevice(OsmCommandClientOperationInterface _operationsInterface, uint id, int? mode)
        {
            _actions.UpdateStep(ConnectionStep.ReadingSmartDevice);

            var deviceSections = new StepGetSmartDevice(_snapService, _operationsInterface).Run(id, mode);

            if (_bTerminate)
            {
                return;
            }

            _actions.OnGetSmartDevice?.Invoke(deviceSections);
        }

        private void ReadSmartDevices(OsmCommandClientOperationInterface _operationsInterface)
        {
            _actions.UpdateStep(ConnectionStep.ReadingDevices);

            var devices = new StepGetDevices(_snapService, _operationsInterface).Run(true);

            if (_bTerminate)
            {
                return;
            }

            _actions.OnGetDevices?.Invoke(devices);
        }

        private void WriteSmartDevice(OsmCommandClientOperationInterface _operationsInterface, ICollection<SectionValue> deviceSections)
        {
            _actions.UpdateStep(ConnectionStep.WritingSmartDevice);

            new StepSendSmartDevice(_snapService, _operationsInterface)
                .Run(deviceSections);
        }

        /// <summary>
        /// Reads in a fixed order: hardware modules, configuration, wireless devices, then users.
        /// Each result is delivered only if the session was not terminated, but the later steps
        /// still run. The modules read first are passed on to the SnapL devices step.
        /// </summary>
        private void ReadConfiguration(OsmCommandClientOperationInterface _operationsInterface, IDevice device)
        {
            var support = device.Properties.Support;

            // Users are read relative to the configuration size reported in the device attributes.
            uint configSizeFromAttributes = _operationsInterface.DeviceAttributes.Value(DeviceInfo.ConfigSize);
            _actions.UpdateDeviceSteps(device);

            DeviceModules modules = null;
            if (support.ExtensionModules)
            {
                modules = new StepGetHWModules().Run(_operationsInterface);

                _actions.OnGetHWModules?.Invoke(modules);
            }

            _actions.UpdateStep(ConnectionStep.ReadingConfiguration);
            // GetConfiguration
            {
                byte[] configBytes = new StepGetConfiguration(_operationsInterface)
                    .Run(device.Properties.Hardware.RecvBufferSize, ReadMultiPackets);

                if (!_bTerminate)
                {
                    _actions.OnConfigRead?.Invoke(configBytes, false);
                }
            }

            if (support.AnyWirelessDevices)
            {
                if (support.SnapL)
                {
                    _actions.UpdateStep(ConnectionStep.ReadingDevices);
                    var devices = new StepGetDevices(_snapService, _operationsInterface)
                        .Run(false, modules);

                    if (!_bTerminate)
                    {
                        _actions.OnGetDevices?.Invoke(devices);
                    }
                }
                else
                {
                    // GetDetectorsAndSirens
                    {
                        var stepGetDevicesClassic = new StepGetDevicesClassic();

                        string detectorsData = stepGetDevicesClassic.Run(_operationsInterface);

                        if (!_bTerminate)
                        {
                            _actions.OnGetDetectorsAndSirens?.Invoke(detectorsData);
                        }

                        // A trailing ';' on the first part means a second part exists, which is
                        // fetched with IsSecondPart set.
                        if (detectorsData.EndsWith(";"))
                        {
                            stepGetDevicesClassic = new StepGetDevicesClassic
                            {
                                IsSecondPart = true
                            };

                            string sirensData = stepGetDevicesClassic.Run(_operationsInterface);

                            if (!_bTerminate)
                            {
                                _actions.OnGetDetectorsAndSirens?.Invoke(sirensData);
                            }
                        }
                    }

                    // Keyfobs
                    {
                        var stepGetKeyfobs = new StepGetKeyfobs();

                        string keyfobs = stepGetKeyfobs.Run(_operationsInterface);

                        if (!_bTerminate)
                        {
                            _actions.OnGetKeyfobs?.Invoke(keyfobs);
                        }
                    }
                }
            }

            if (support.Users)
            {
                _actions.UpdateStep(ConnectionStep.ReadingUsers);
                // GetUsers
                {
                    StepGetUsers stepGetUsers = new StepGetUsers();

                    byte[] artUsers = stepGetUsers.Run(_operationsInterface, configSizeFromAttributes, device.Properties.Hardware.RecvBufferSize, ReadMultiPackets);

                    if (!_bTerminate)
                    {
                        _actions.OnGetUsers?.Invoke(artUsers);
                    }
                }
            }

            _actions.Finished?.Invoke(false, null);
        }

        /// <summary>
        /// Writes in order: hardware modules, an optional re-read of the current configuration,
        /// wireless devices, configuration, device parameters, and finally a reset that is not
        /// awaited. The configuration and devices written come from the _device given to the
        /// constructor.
        /// </summary>
        private void WriteConfiguration(OsmCommandClientOperationInterface _operationsInterface, IDevice device)
        {
            if (device.Properties.Support.ExtensionModules)
            {
                DeviceModules modules = new StepGetHWModules().Run(_operationsInterface);

                _actions.OnGetHWModules?.Invoke(modules);
            }

            var config = _device.Config;

            if (!_writeParams.configurationReReadSkip)
            {
                // When only one of configuration and wireless devices is being written, the base
                // config is read from the device and deserialised. If both are written, or
                // configurationReReadSkip is set, _device.Config is used directly.
                if (!_writeParams.writeConfiguration || !_writeParams.writeWirelessDevices)
                {
                    _actions.UpdateStep(ConnectionStep.ReadingConfiguration);

                    byte[] configBytes = new StepGetConfiguration(_operationsInterface)
                        .Run(_device.Properties.Hardware.RecvBufferSize, ReadMultiPackets);

                    config = _memoryMapService.Deserialize(configBytes);
                }
            }

            if (_writeParams.writeConfiguration)
            {
                // When configuration writing is on, the Settings group of config is updated using
                // the local device configuration.
                _snapService.UpdateConfigPart(config, Domain.MemoryMap.Params.ParamGroup.Settings, _device.Config);
            }

            // SendConfiguration
            {
                _actions.IsWritingConfiguration(true);

                if (_device.Properties.Support.SnapL)
                {
                    if (_writeParams.writeWirelessDevices)
                    {
                        _actions.UpdateStep(ConnectionStep.WritingDevices);
                        var devicesSender = new StepSendDevices(_snapService, _operationsInterface, _device);
                        // Devices of this type are removed before they are sent; config's
                        // DevicesWithZone group is then updated from the local configuration.
                        devicesSender.RunRemove(SnapL_DeviceType.DEVICE_o);
                        devicesSender.RunSend(SnapL_DeviceType.DEVICE_o);
                        _snapService.UpdateConfigPart(config, Domain.MemoryMap.Params.ParamGroup.DevicesWithZone, _device.Config);
                    }
                }
                else if (_writeParams.writeWirelessDevices)
                {
                    _actions.UpdateStep(ConnectionStep.WritingDevices);
                    var stepSendWirelessDetectors = new StepSendWirelessDetectors();
                    stepSendWirelessDetectors.Run(_operationsInterface, _device);

                    var stepSendSirens = new StepSendSirens();
                    stepSendSirens.Run(_operationsInterface, _device);
                }

                _actions.UpdateStep(ConnectionStep.WritingConfiguration);
                var sendConfigurationStep = new StepSendConfiguration(_operationsInterface, _gprs, config);
                sendConfigurationStep.Run();

                // Отправка команды обновления параметров устройства
                var commandEditDevice = _remoteCommandsBuilder.EditDevice(_gprs.AccessCode, _gprs.KeyGPRS, _gprs.KeySMS);
                // Sends the access code and the GPRS and SMS keys. With empty actions, only
                // termination or a timeout makes this call fail.
                SendCommandBlocking(commandEditDevice, new OsmResponseActions(), true);
            }

            // ResetDevice
            {
                var commandResetDevice =
                    _remoteCommandsBuilder.ResetDevice();
                // Конфигурация передана, перезагружаем устройство
                SendCommandAsync(commandResetDevice, new OsmResponseActions());
            }

            _actions.IsWritingConfiguration(false);
            _actions.Finished(false, null);
        }

        /// <summary>
        /// If OnGetFirmwareUpdateCode returns a code, firmware update is first unlocked with it; an
        /// empty code skips the unlock. The image is then sent, and the device is reset without
        /// waiting for an answer.
        /// </summary>
        private void UpdateFirmware(OsmCommandClientOperationInterface _operationsInterface)
        {
            string code = _actions.OnGetFirmwareUpdateCode();
            if (!string.IsNullOrEmpty(code))
            {
                var commandUnlockaFirmwareUpdate =
                    _remoteCommandsBuilder.UnlockaFirmwareUpdate(code);

                // Забираем ответ устройства, который содержит строку про EPERMISSION
                SendCommandBlocking(commandUnlockaFirmwareUpdate, new OsmResponseActions
                {
                    OnSuccess = (msg, data) =>
                    {
                        // This reply, or any error, ends the session with
                        // FirmwareUpdateException(true), which ThreadTask rethrows when
                        // IsWrongCode is set.
                        if (msg.SendAnyCommandResult == "TMPUNLOCKFRMW:EPERMISIONS")
                        {
                            SetTerminate();
                            throw new FirmwareUpdateException(true);
                        }
                    },
                    OnError = (msg, data) =>
                    {
                        SetTerminate();
                        throw new FirmwareUpdateException(true);
                    }
                }, true);
            }
            _actions.UpdateStep(ConnectionStep.SendingFirmware);

            var stepSendFirmwareUpdate = new StepSendFirmware();
            bool firmwareSent = stepSendFirmwareUpdate.Run(_operationsInterface, _bytesFirmware, _gprs);
            // A false result from the send step also ends the session with
            // FirmwareUpdateException.
            if (!firmwareSent)
            {
                throw new FirmwareUpdateException();
            }

            var commandResetDevice =
                _remoteCommandsBuilder.ResetDevice();
            // Прошивка передана, перезагружаем устройство
            SendCommandAsync(commandResetDevice, new OsmResponseActions());

            _actions.Finished(false, null);
        }

        private void ReadHistory(OsmCommandClientOperationInterface _operationsInterface, IDevice device)
        {
            _actions.UpdateStep(ConnectionStep.ReadingEventHistory);

            StepGetHistory stepGetHistory = new StepGetHistory();

            try
            {
                stepGetHistory.Run(_operationsInterface, device, HistoryReadMultiPackets);
            }
            catch (Exception)
            {
                // Before rethrowing, pending responses are processed and Alive is signalled, then
                // the session is marked terminated.
                _operationsInterface.WaitForAllProcessed();
                _operationsInterface.Actions.Alive();
                _operationsInterface.SetTerminate();
                throw;
            }
        }

        #region Dirty
        public static int WriteDataBufferSize = 64;

        /// <summary>
        /// Inputs for the smart-device modes: SmartDeviceSingleRead and Mode for SmartRead, and
        /// SmartDeviceSingleWrite for SmartWrite. ThreadTask reads them when it dispatches.
        /// </summary>
        public uint SmartDeviceSingleRead { get; set; }
        public int? Mode { get; set; }
        public ICollection<SectionValue> SmartDeviceSingleWrite { get; set; }

        /// <summary>
        /// Passed to the devices query in ThreadTask.
        /// </summary>
        public bool AskForOsmData { get; set; }
        #endregion

        #region Command queueAdd

        /// <summary>
        /// Отправляет команду, будучи готовой к другим действиям
        /// OnSuccess, OnError будут выполняться во время WaitForAllProcessed и ProcessResponses
        /// </summary>
        private void SendCommandAsync(OsmPacket command, OsmResponseActions actions)
        {
            // Throws OperationCanceledException once cancellation is requested. If the transport
            // cannot send, the command is neither pooled nor sent. It is pooled before it is sent
            // so that a fast answer finds its sequence number, because
            // CommandStatusProcessResponse drops answers for unknown numbers.
            _actions.CancelToken.ThrowIfCancellationRequested();

            if (_transport.CanSend)
            {
                AddCommandToPool(command, actions);
                SendCommandXml(command);
            }
        }


        private void SendCommandXml(OsmPacket packet)
        {
            var request = packet.ToXML();

            _transport.Send(request);
        }


        /// <summary>
        /// Sends the command, then polls every 20 ms until its actions report an answer, the
        /// session is terminated, or SERVER_ANSWER_TIMEOUT passes. It then runs the command's
        /// callbacks on this thread. Returns true if the session was not terminated; throws on
        /// timeout, and on termination when throwException is true.
        /// </summary>
        private bool SendCommandBlocking(OsmPacket packet, OsmResponseActions onResponse, bool throwException = true)
        {
            // With no transport, nothing is sent and the result only reflects the terminate flag.
            if (_transport == null)
            {
                return !_bTerminate;
            }
            int timeout = SERVER_ANSWER_TIMEOUT;

            SendCommandAsync(packet, onResponse);

            bool isTimeout = false;
            // For example, an answer after 300 ms ends the loop after about 15 sleeps; after more
            // than 50000 ms with no answer, the client is terminated and a timeout exception is
            // thrown.
            long currentMs = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            while (!onResponse.Answered && !_bTerminate && !isTimeout)
            {
                if (DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond - currentMs > timeout)
                {
                    SetTerminate();
                    isTimeout = true;
                    break;
                }
                Thread.Sleep(20);
            }

            if (isTimeout)
            {
                throw new OsmClientException("Timeout waiting for response");
            }

            // Handlers run here may set the terminate flag, as several OnError handlers do, and
            // that turns into the exception below.
            DoActionOnResponse(packet.sq);

            var isOk = !_bTerminate;

            if (!isOk && throwException) throw new OsmClientException("Error in: " + packet.msg.Command);
            return isOk;
        }
        #endregion

        #region Send commands and work with answers
        /// <summary>
        /// Empties the pool under its lock so that entries from earlier commands are not scanned
        /// again.
        /// </summary>
        private void ClearCommandAnswerWaitingPool()
        {
            lock (_communicationPool)
            {
                if (_communicationPool == null)
                    _communicationPool = new OsmCommunicationPool();
                else
                    _communicationPool.Clear();
            }
        }


        private void AddCommandToPool(OsmPacket packet, OsmResponseActions actions)
        {
            _communicationPool.Add(packet.sq, packet, actions);
        }

        /// <summary>
        /// Событие, когда парсер приймет ответ.
        /// Помечаеться только успешность выполнения команды и ответ заносится в пул
        /// </summary>
        /// <param name="sq"></param>
        /// <param name="commandResult"></param>
        private void CommandStatusProcessResponse(int sq, OsmALCommandResult commandResult, OsmMessage msg)
        {
            // Runs on the parser thread. Answers whose sequence number is not in the pool, for
            // example after it was cleared, are dropped, and one command can collect several
            // responses.
            if (_communicationPool != null)
                lock (_communicationPool)
                {
                    if (_communicationPool.ContainsKey(sq))
                    {
                        var responses = _communicationPool[sq].Actions.Responses;
                        responses.Add(new OsmResponseStatus { msg = msg, result = commandResult });
                    }
                }
        }
        #endregion

        #region Answer processors
        /// <summary>
        /// Visits every pool entry whose actions are not all done and runs the callbacks for new
        /// answers. allProcessed stays true only if every entry reports AllActionsDone.
        /// </summary>
        private QueueStatus CommandsAllProcessed()
        {
            var stat = new QueueStatus { allProcessed = true, newAnswer = false };

            if (_communicationPool != null)
            {
                foreach (var item in _communicationPool)
                {
                    var sq = item.Key;
                    var commItem = item.Value;

                    if (!commItem.Actions.AllActionsDone)
                    {
                        stat.allProcessed = false;

                        stat.newAnswer = DoActionOnResponse(sq);
                    }
                }
            }
            return stat;
        }

        /// <summary>
        /// Runs the callbacks for a command's responses that have not been handled yet. Pending
        /// responses are marked done under the lock, but the callbacks run after the lock is
        /// released, so the parser thread can keep adding responses while handlers run. Returns
        /// true if any callback ran.
        /// </summary>
        private bool DoActionOnResponse(int sq)
        {
            _actions.CancelToken.ThrowIfCancellationRequested();

            var actionResult = false;
            OsmResponseActions actions;


            // Нужно скопировать коллекцию в отельный массив, чтобы после вызова событий оригинальная коллекция могла быть очищена
            var responseStatusIndeces = new List<int>();

            // Once the session is terminated, no callbacks run and no responses are marked done.
            if (!_bTerminate)
            {
                lock (_communicationPool)
                {
                    actions = _communicationPool[sq].Actions;

                    for (int i = 0; i < actions.Responses.Count; i++)
                    {
                        //сбросить ответы в "ожидании"
                        if (!actions.Responses[i].actionDone)
                        {
                            // If termination happens while inside the lock, responses are still
                            // marked done but their callbacks never run.
                            if (!_bTerminate)
                                responseStatusIndeces.Add(i);
                            _communicationPool[sq].Actions.Responses[i].actionDone = true;
                        }
                    }
                }
            }

            if (responseStatusIndeces.Count > 0)
            {
                actions = _communicationPool[sq].Actions;

                for (int i = 0; i < responseStatusIndeces.Count; i++)
                {
                    int responseStatusIndex = responseStatusIndeces[i];

                    // Only Send counts as success; every other result, including CommandError and
                    // SendNoAck, goes to OnError.
                    if (actions.Responses[responseStatusIndex].result == OsmALCommandResult.Send)
                        actions.OnSuccess?.Invoke(actions.Responses[responseStatusIndex].msg, actions.Data);
                    else
                        actions.OnError?.Invoke(actions.Responses[responseStatusIndex].msg, actions.Data);

                    actionResult = true;
                }
            }

            return actionResult;
        }

        /// <summary>
        /// Выполняет действия для необработанных запросов.
        /// OnSuccess, OnError будут вызваны синхронно.
        /// </summary>
        /// <returns>true - если все запросы были обработаны</returns>
        private bool ProcessResponses(int timeout = -1)
        {
            // A single pass over the pool with no waiting; true means no entry had unfinished
            // actions.
            return CommandsAllProcessed().allProcessed;
        }

        /// <summary>
        /// Метод блокирующего выполнения.
        /// Проверяет пул, делает проверки генерит события.
        /// Ждет до тех пор, пока все запросы не будут обработаны.
        /// После того, как все запросы будут обработанны - выходит, возвращая true
        /// </summary>
        private bool WaitForAllProcessed(int timeout = -1)
        {
            // -1 selects SERVER_ANSWER_TIMEOUT.
            if (timeout == -1)
                timeout = SERVER_ANSWER_TIMEOUT;

            var isCommandsProcessing = true;
            bool isTimeout = false;

            long currentMilliseconds = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

            // The limit is measured from the last pass that ran a callback, so answers arriving
            // every 10 s never reach the 50 s limit. Returns false only when the limit is hit,
            // after terminating. Returns true when everything is processed or the client was
            // terminated elsewhere.
            while (isCommandsProcessing && !_bTerminate && !isTimeout)
            {
                QueueStatus stat = CommandsAllProcessed();

                if (stat.allProcessed)
                {
                    // Setting isTimeout here only ends the loop; the return value stays true.
                    isTimeout = true;
                }
                else
                {
                    long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
                    if (stat.newAnswer)
                    {
                        currentMilliseconds = now;
                    }

                    if (now - currentMilliseconds > timeout)
                    {
                        SetTerminate();
                        isCommandsProcessing = false;
                    }
                    else
                    {
                        Thread.Sleep(20);
                    }
                }
            }
            return isCommandsProcessing;
        }
        #endregion

        #region "Properties - Get И Let"
        /// <summary>
        /// Teardown that can be called from the parser thread or from outside. It sets the
        /// terminate flag, closes the xml_al root unless in firmware mode, closes the transport and
        /// stops the parser. It is skipped with a warning while another call is running or after
        /// the session has finished normally.
        /// </summary>
        public void Terminate()
        {
            // В один момент времени Terminate должно выполняться только в одном потоке
            if (!_bIsTerminateFunctionRun && !_bIsFinishedRequestThread)
            {
                _bIsTerminateFunctionRun = true;
                SetTerminate();

                if (!_bIsTerminateFunctionMessageShown && !_bIsFinishedRequestThread)
                {
                    _bIsTerminateFunctionMessageShown = true;
                }

                if (_transport != null && _transport.Connected && _threadWorkingMode != OsmClientWorkingMode.Firmware)
                {
                    try
                    {
                        // Errors while closing the root are ignored, since the transport is reset
                        // right after.
                        _transport?.Send("</xml_al>");
                    }
                    catch (Exception)
                    {
                        // Ничего не делаем
                    }
                }

                ResetTransport();
                ThreadTaskStop();
                ParserToNull();

                _bIsTerminateFunctionRun = false;
            }
            else
            {
                _log.Warn("OSM Client already terminated");
            }
        }
        #endregion
    }
}
