// Stand-in for the OSM relay server: answers one XML session's messages from PanelState.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Services;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Utils;

namespace Panel
{
    /// <summary>
    /// One relay session. Server commands (getConnectorsState, initAuth, auth, queryDevices,
    /// getDeviceRecvBufferSize, editDevice, resetDevice) are answered by the relay; device
    /// commands (sendAnyCommand, sendAnyCommandRaw) are carried out on the panel: SNAP requests
    /// go to a SnapSession on the same PanelState, memory and flash come from the state. Replies
    /// use the app's own OsmPacket / OsmMessage XML.
    /// </summary>
    public class OsmRelaySession
    {
        private static readonly XmlSerializer PacketSerializer = new XmlSerializer(typeof(OsmPacket));

        private readonly OsmRelayServer _server;
        private readonly PanelState _state;
        private readonly SnapSession _snap;
        private readonly CryptographyService _cryptographyService = new CryptographyService();
        private readonly DateTime _opened = DateTime.Now;
        private bool _authenticated;
        private byte[] _challenge;
        private bool _snapLoggedIn;
        private bool _firmwareOpen;
        private byte[] _staging;
        private int _messagesIn;
        private int _messagesOut;

        public OsmRelaySession(OsmRelayServer server)
        {
            _server = server;
            _state = server.State;
            _snap = new SnapSession(server.State);
            _authenticated = string.IsNullOrEmpty(server.Password);
        }

        /// <summary>
        /// The users table (the old users block) lies in the panel's flash right after the event
        /// fifo.
        /// </summary>
        private uint UsersBegin => _state.EfifoEnd;

        private string Serial => _state.SerialNumber.ToString();

        public string Answer(string packetXml)
        {
            OsmPacket request;
            using (var reader = new StringReader(packetXml))
            {
                request = (OsmPacket)PacketSerializer.Deserialize(reader);
            }

            var reply = new OsmPacket { sq = request.sq, id = _server.ConnectorName, count = 0, rep = 1 };
            foreach (var msg in request.MessageList)
            {
                _messagesIn++;
                List<OsmMessage> answers;
                try
                {
                    answers = Answer(msg).ToList();
                }
                catch (Exception ex)
                {
                    answers = new List<OsmMessage> { Error(msg, OsmCommandError.CommandNotExecuted, ex.Message) };
                }
                foreach (var answer in answers)
                {
                    answer.Sq = msg.Sq;
                    reply.MessageList.Add(answer);
                    reply.count++;
                    _messagesOut++;
                }
                _server.Log($"OSM {msg.Command} {msg.DeviceCommand?.Substring(0, Math.Min(msg.DeviceCommand.Length, 30))} -> "
                            + string.Join(", ", answers.Select(m => m.ErrorCode != null ? "error " + m.ErrorCode : m.Command + Short(m.SendAnyCommandResult))));
            }
            return reply.MessageList.Count == 0 ? null : reply.ToXML();
        }

        private static string Short(string text)
        {
            return text == null ? string.Empty : " " + text.Substring(0, Math.Min(text.Length, 30));
        }

        /// <summary>
        /// The end of the session: a configuration left half written is dropped.
        /// </summary>
        public void End()
        {
            _staging = null;
        }

        private IEnumerable<OsmMessage> Answer(OsmMessage msg)
        {
            if (!_authenticated && msg.Command != "initAuth" && msg.Command != "auth")
            {
                return new[] { Error(msg, OsmCommandError.NotAuthenticated, "Authentication required") };
            }

            switch (msg.Command)
            {
                case "getConnectorsState":
                    return new[] { ConnectorsState() };
                case "initAuth":
                    return new[] { InitAuth(msg) };
                case "auth":
                    return new[] { Auth(msg) };
                case "queryDevices":
                    return QueryDevices(msg);
                case "getDeviceRecvBufferSize":
                    return new[] { new OsmMessage { Command = "deviceRecvBufferSize", Size = _state.Device.Properties.Hardware.RecvBufferSize.ToString() } };
                case "editDevice":
                    return new[] { EditDevice(msg) };
                case "resetDevice":
                    return new[] { DeviceResult(msg, "RESET:" + Reset()) };
                case "sendAnyCommand":
                    return new[] { CheckDevice(msg) ?? SendAnyCommand(msg) };
                case "sendAnyCommandRaw":
                    return new[] { CheckDevice(msg) ?? SendAnyCommandRaw(msg) };
                default:
                    return new[] { Error(msg, OsmCommandError.InvalidMsg, "Unknown command " + msg.Command) };
            }
        }

        #region Relay commands

        private static OsmMessage Error(OsmMessage msg, OsmCommandError error, string description)
        {
            return new OsmMessage { Command = msg.Command, ErrorCode = ((int)error).ToString("D3"), ErrorDesc = description };
        }

        private OsmMessage ConnectorsState()
        {
            return new OsmMessage
            {
                Command = "connectorsState",
                Connectors = new List<OsmConnector>
                {
                    new OsmConnector
                    {
                        name = _server.ConnectorName,
                        type = "TCP",
                        state = "WORKING",
                        messagesIn = _messagesIn,
                        messagesOut = _messagesOut,
                        connectionCount = 1
                    }
                }
            };
        }

        private OsmMessage InitAuth(OsmMessage msg)
        {
            _challenge = new byte[16];
            RandomNumberGenerator.Fill(_challenge);
            return new OsmMessage { Command = msg.Command, Protocol = msg.Protocol, Challenge = "0x" + _challenge.ToHexString() };
        }

        /// <summary>
        /// chap-md5: MD5 of analyzer name, ':', password, ':', challenge bytes.
        /// </summary>
        private OsmMessage Auth(OsmMessage msg)
        {
            bool ok = false;
            if (_challenge != null && !string.IsNullOrEmpty(_server.Password) && msg.ChallengeResponse != null)
            {
                byte[] input = _server.AnalyzerName.ToBytes().Concat(new[] { (byte)':' })
                    .Concat(_server.Password.ToBytes()).Concat(new[] { (byte)':' })
                    .Concat(_challenge).ToArray();
                string expected = "0x" + MD5.HashData(input).ToHexString();
                ok = string.Equals(expected, msg.ChallengeResponse, StringComparison.OrdinalIgnoreCase);
            }
            _challenge = null;
            _authenticated = ok;
            return new OsmMessage { Command = msg.Command, ChallengeResult = ok ? "OK" : "FAIL" };
        }

        private bool IsThePanel(OsmMessage msg)
        {
            return msg.Type != null && OsmMessage.CompareType(msg.Type, _server.DeviceType.GetOsmDeviceType())
                   && msg.Sn == Serial;
        }

        /// <summary>
        /// The entry of the panel when the type and serial number match, then the
        /// empty entry that ends the list; a device the relay doesn't know is an error.
        /// </summary>
        private IEnumerable<OsmMessage> QueryDevices(OsmMessage msg)
        {
            if (!IsThePanel(msg))
            {
                yield return Error(msg, OsmCommandError.DeviceDoesNotExist, $"No device {msg.Type} {msg.Sn}");
                yield break;
            }
            yield return new OsmMessage
            {
                Command = "deviceEntry",
                Schema = _server.DeviceType.ToString(),
                Type = _server.DeviceType.GetOsmDeviceType(),
                Sn = Serial,
                Ac = _server.AccessCode,
                Key = _server.Key,
                SMSkey = _server.SmsKey,
                Src = _server.ConnectorName,
                ConnectTime = _server.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Cipher = "AES"
            };
            yield return new OsmMessage { Type = string.Empty, Sn = string.Empty };
        }

        /// <summary>
        /// Device commands must name the panel and the connector it is on.
        /// </summary>
        private OsmMessage CheckDevice(OsmMessage msg)
        {
            if (!IsThePanel(msg))
            {
                return Error(msg, OsmCommandError.DeviceDoesNotExist, $"No device {msg.Type} {msg.Sn}");
            }
            if (WebUtility.HtmlDecode(msg.Src ?? string.Empty) != _server.ConnectorName)
            {
                return Error(msg, OsmCommandError.ConnectorDoesNotExist, "No connector " + msg.Src);
            }
            return null;
        }

        private OsmMessage EditDevice(OsmMessage msg)
        {
            if (CheckDevice(msg) is OsmMessage error)
            {
                return error;
            }
            if (!string.IsNullOrEmpty(msg.Ac))
            {
                _server.AccessCode = msg.Ac;
            }
            _server.Key = msg.Key ?? _server.Key;
            _server.SmsKey = msg.SMSkey ?? _server.SmsKey;
            return new OsmMessage { Command = msg.Command, Sn = Serial, Ac = _server.AccessCode };
        }

        private OsmMessage DeviceResult(OsmMessage msg, string result)
        {
            return new OsmMessage { Command = msg.Command, Src = _server.ConnectorName, SendAnyCommandResult = result, Status = "SEND" };
        }

        #endregion

        #region Device commands

        private byte[] Snap(string request)
        {
            lock (_state)
            {
                return _snap.Handle(Encoding.ASCII.GetBytes(request + "\0"));
            }
        }

        private static string SnapText(byte[] reply)
        {
            if (reply == null)
            {
                return string.Empty;
            }
            int end = Array.IndexOf(reply, (byte)0);
            return Encoding.ASCII.GetString(reply, 0, end < 0 ? reply.Length : end);
        }

        private string Reset()
        {
            _snap.Handle(new[] { (byte)'Z' });
            _snapLoggedIn = false;
            return "EOK";
        }

        private OsmMessage SendAnyCommand(OsmMessage msg)
        {
            string command = msg.DeviceCommand ?? string.Empty;
            int equals = command.IndexOf('=');
            string name = equals < 0 ? command : command.Substring(0, equals);
            string parameter = equals < 0 ? string.Empty : command.Substring(equals + 1);

            switch (name)
            {
                case "GETATTRIBUTE":
                {
                    uint? value = int.TryParse(parameter, out int id) ? Attribute(id) : null;
                    return value == null
                        ? Error(msg, OsmCommandError.BadParameterValue, "No attribute " + parameter)
                        : DeviceResult(msg, $"ATTRIBUTE({id}):{value.Value.ToHexString()}");
                }
                case "GETHWMODULES":
                    return DeviceResult(msg, name + ":EOK=" + string.Join(",", _state.Modules.Select(m => ((int)m).ToString())));
                case "RESET":
                    return DeviceResult(msg, name + ":" + Reset());
                case "TMPUNLOCKFRMW":
                    return DeviceResult(msg, name + (OpenFirmwareUpdate(parameter) ? ":EOK" : ":EPERMISIONS"));
                case "SNAP":
                    return DeviceResult(msg, SnapText(SnapAsRelay(parameter)));
                case "CPGETDETECTORS":
                    lock (_state)
                    {
                        return DeviceResult(msg, name + ":" + List('d') + (_state.Wireless['s'].Count > 0 ? ";" : string.Empty));
                    }
                case "CPGETDETECTORS2":
                    return DeviceResult(msg, name + ":" + List('s'));
                case "CPGETKEYFOBS":
                    return DeviceResult(msg, name + ":" + List('k'));
                case "CPGETTAG":
                    return DeviceResult(msg, name + ":" + List('t'));
                case "CPGETKEYPADS":
                    // The stand-in panel stores no wireless keypads.
                    return DeviceResult(msg, name + ":EEMPTY");
                case "CPGETUSERS":
                    lock (_state)
                    {
                        bool panelCode = parameter == _state.AdminCode || (!string.IsNullOrEmpty(_state.InstallerCode) && parameter == _state.InstallerCode);
                        return DeviceResult(msg, name + ":" + (panelCode ? string.Join(",", _state.Users.Keys) : "NOTALLOWED"));
                    }
                case "CPDELDETECTORS":
                    return DeviceResult(msg, name + ":" + Clear('d', parameter));
                case "CPDELSIRENS":
                    return DeviceResult(msg, name + ":" + Clear('s', parameter));
                case "CPDELKEYFOBS":
                    return DeviceResult(msg, name + ":" + Clear('k', parameter));
                case "CPDELTAG":
                    return DeviceResult(msg, name + ":" + Clear('t', parameter));
                case "CPADDDETECTOR":
                    return DeviceResult(msg, name + ":" + parameter + ":" + Add('d', parameter));
                case "CPADDSIREN":
                    return DeviceResult(msg, name + ":" + parameter + ":" + Add('s', parameter));
                case "CPADDKEYFOB":
                    return DeviceResult(msg, name + ":" + parameter + ":" + Add('k', parameter));
                case "CPADDTAG":
                    return DeviceResult(msg, name + ":" + parameter + ":" + Add('t', parameter));
                default:
                    return Error(msg, OsmCommandError.BadParameterValue, "Unknown device command " + name);
            }
        }

        /// <summary>
        /// The relay logs in to the panel with the access code it keeps before it passes the
        /// first SNAP request on.
        /// </summary>
        private byte[] SnapAsRelay(string request)
        {
            if (!_snapLoggedIn)
            {
                Snap("P" + _server.AccessCode);
                _snapLoggedIn = true;
            }
            return Snap(request);
        }

        private string List(char kind)
        {
            lock (_state)
            {
                var devices = _state.Wireless[kind];
                return devices.Count == 0
                    ? "EEMPTY"
                    : string.Join(",", devices.Values.Select(d => d.Number + ":" + d.SerialNumber.WirelessDeviceSerialNumberToString()));
            }
        }

        private string Clear(char kind, string parameter)
        {
            if (parameter != "ALL")
            {
                return "EFORMAT";
            }
            lock (_state)
            {
                _state.Wireless[kind].Clear();
            }
            return "EOK";
        }

        private string Add(char kind, string parameter)
        {
            var parts = parameter.Split(new[] { ':' }, 2);
            if (parts.Length != 2 || !uint.TryParse(parts[0], out uint number))
            {
                return "EFORMAT";
            }
            uint serial = parts[1].Split(':')[0].StringToWirelessDeviceSerialNumber();
            if (serial == 0)
            {
                return "EFORMAT";
            }
            lock (_state)
            {
                _state.Wireless[kind][number] = new WirelessRecord { Number = number, SerialNumber = serial };
            }
            return "EOK";
        }

        /// <summary>
        /// Attributes use the app's DeviceInfo numbering: the SNAP identity words come from the
        /// panel, the rest from the relay's view of the panel. Unknown ids give null.
        /// </summary>
        private uint? Attribute(int id)
        {
            if (!Enum.IsDefined(typeof(DeviceInfo), id))
            {
                return null;
            }
            lock (_state)
            {
                switch ((DeviceInfo)id)
                {
                    case DeviceInfo.Reserv18: return (uint)PanelState.EfifoVersion;
                    case DeviceInfo.ConfigSize: return (uint)_state.MapLength;
                    case DeviceInfo.ScmdIdUsersBegin: return UsersBegin;
                    case DeviceInfo.ScmdIdUsersEnd: return UsersBegin + (uint)_state.UsersBlockSize;
                    // Version 0: the users table is the old plain block.
                    case DeviceInfo.ScmdIdNvtableVersion: return 0;
                    case DeviceInfo.major_board: return _state.HardwareVersion;
                    case DeviceInfo.module: return _state.ProdId;
                    case DeviceInfo.hardware_configuration: return _state.ProdVer;
                    case DeviceInfo.software_configuration: return _state.SoftModules;
                    case DeviceInfo.ip: return BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes().Reverse().ToArray(), 0);
                    case DeviceInfo.port: return (uint)_server.Port;
                    // The stand-in panel has no modem: no SIM, no signal, no analog inputs.
                    case DeviceInfo.vendor_specific: return 0;
                    case DeviceInfo.sim_provider: return 0;
                    case DeviceInfo.digital_inputs: return (uint)_state.Device.Counts.WiredInputs;
                    case DeviceInfo.digital_outputs: return (uint)_state.Device.Counts.WiredOutputs;
                    case DeviceInfo.analog_inputs: return 0;
                    case DeviceInfo.timer: return (uint)(DateTime.Now - _opened).TotalSeconds;
                    case DeviceInfo.rsi_level: return 0;
                    case DeviceInfo.current_date_time: return (uint)(_state.Now - new DateTime(2000, 1, 1)).TotalSeconds;
                    case DeviceInfo.server_status: return 1; // the panel is connected to the relay
                    case DeviceInfo.connection_time: return (uint)(DateTime.Now - _server.ConnectTime).TotalSeconds;
                    case DeviceInfo.first_event: return PanelState.EfifoBegin;
                    default: return _state.GetInfo((DeviceInfo)id);
                }
            }
        }

        /// <summary>
        /// "0x00" + mask + begin + end + data. The reply echoes the 22-character header, followed
        /// by the data read.
        /// </summary>
        private OsmMessage SendAnyCommandRaw(OsmMessage msg)
        {
            string command = msg.DeviceCommand ?? string.Empty;
            byte mask = command.Length >= 6 ? Converters.HexToByte(command.Substring(4, 2)) : (byte)0;
            if ((mask & OsmSendAnyCommandRaw.CHFLASH_SNAP_CMD) != 0)
            {
                byte[] snapReply = SnapAsRelay(Encoding.ASCII.GetString(command.Substring(6).HexToByteArray()).TrimEnd('\0'));
                return DeviceResult(msg, command.Substring(0, 6) + (snapReply ?? new byte[0]).ToHexString());
            }

            OsmHexCommand hex = OsmMessage.GetAnyCommand(command);
            if (hex.command == 0 || hex.iEnd <= hex.iBegin)
            {
                return Error(msg, OsmCommandError.BadParameterValue, "Wrong raw command");
            }
            string header = command.Substring(0, 22);
            int length = (int)(hex.iEnd - hex.iBegin);

            lock (_state)
            {
                if ((mask & OsmSendAnyCommandRaw.CHFLASH_GET_CONFIG) != 0)
                {
                    if (hex.iEnd > _state.Map.Length)
                    {
                        return Error(msg, OsmCommandError.BadParameterValue, "Outside the memory map");
                    }
                    return DeviceResult(msg, header + Convert.ToHexString(_state.Map, (int)hex.iBegin, length));
                }

                if ((mask & OsmSendAnyCommandRaw.CHFLASH_READ_EFLASH) != 0)
                {
                    byte[] flash = null;
                    uint offset = 0;
                    if (hex.iBegin >= PanelState.EfifoBegin && hex.iEnd <= _state.EfifoEnd)
                    {
                        flash = _state.Efifo();
                        offset = PanelState.EfifoBegin;
                    }
                    else if (hex.iBegin >= UsersBegin && hex.iEnd <= UsersBegin + _state.UsersBlockSize)
                    {
                        flash = Enumerable.Repeat((byte)0xFF, _state.UsersBlockSize).ToArray();
                        Array.Copy(_state.UsersBlock, flash, Math.Min(_state.UsersBlock.Length, flash.Length));
                        offset = UsersBegin;
                    }
                    if (flash == null)
                    {
                        return Error(msg, OsmCommandError.BadParameterValue, "Outside the flash");
                    }
                    return DeviceResult(msg, header + Convert.ToHexString(flash, (int)(hex.iBegin - offset), length));
                }

                if ((mask & OsmSendAnyCommandRaw.CHFLASH_CONFIG_FRAME) != 0)
                {
                    return WriteConfigurationFrame(msg, header, hex, (mask & OsmSendAnyCommandRaw.CHFLASH_END_FRAME) != 0);
                }

                if ((mask & OsmSendAnyCommandRaw.CHFLASH_FIRMWARE_FRAME) != 0)
                {
                    return WriteFirmwareFrame(msg, header, hex, (mask & OsmSendAnyCommandRaw.CHFLASH_END_FRAME) != 0);
                }
            }
            return Error(msg, OsmCommandError.BadParameterValue, "Unknown mask " + mask);
        }

        /// <summary>
        /// Frames gather in a staging buffer; the end frame has the panel decode the map with its
        /// serial number and take it when its CRC is right (PanelState.CommitMap).
        /// </summary>
        private OsmMessage WriteConfigurationFrame(OsmMessage msg, string header, OsmHexCommand hex, bool last)
        {
            if (hex.bytes.Length != hex.iEnd - hex.iBegin)
            {
                return Error(msg, OsmCommandError.BadParameterValue, "Frame without data");
            }
            if (_staging == null || _staging.Length < hex.iEnd)
            {
                var staging = new byte[hex.iEnd];
                if (_staging != null)
                {
                    Array.Copy(_staging, staging, _staging.Length);
                }
                _staging = staging;
            }
            Array.Copy(hex.bytes, 0, _staging, hex.iBegin, hex.bytes.Length);
            if (!last)
            {
                return DeviceResult(msg, header);
            }

            byte[] decoded = _cryptographyService.DecodeMemoryMap(_staging, _state.SerialNumber, 0);
            _staging = null;
            if (!_state.CommitMap(decoded))
            {
                return Error(msg, OsmCommandError.CommandNotExecuted, "Configuration refused (CRC)");
            }
            _state.AddEvent(MonitoringEventType.ServiceEnd, 0);
            return DeviceResult(msg, header);
        }

        /// <summary>The firmware code opens the firmware update on the panel; true when it is open.</summary>
        private bool OpenFirmwareUpdate(string firmwareCode)
        {
            Snap("P" + firmwareCode);
            return _firmwareOpen = SnapText(Snap("u")) == "u1";
        }

        /// <summary>
        /// Firmware frames go to the panel as SNAP firmware blocks; the end frame swaps the image
        /// in, taken at the next reset. The panel takes the relay's download without its firmware
        /// code (TMPUNLOCKFRMW only lifts a lock), so with no code given the relay opens the update.
        /// </summary>
        private OsmMessage WriteFirmwareFrame(OsmMessage msg, string header, OsmHexCommand hex, bool last)
        {
            if (!_firmwareOpen)
            {
                OpenFirmwareUpdate(_state.FirmwareCode);
            }
            int length = hex.bytes.Length;
            byte[] request = new[] { (byte)'b', (byte)(hex.iBegin >> 24), (byte)(hex.iBegin >> 16), (byte)(hex.iBegin >> 8), (byte)hex.iBegin, (byte)(length >> 8), (byte)length }
                .Concat(hex.bytes).ToArray();
            bool ok = SnapText(_snap.Handle(request)) == "b1";
            if (ok && last)
            {
                ok = SnapText(_snap.Handle(new[] { (byte)'s' })) == "s1";
            }
            return ok ? DeviceResult(msg, header) : Error(msg, OsmCommandError.CommandNotExecuted, "Firmware frame refused");
        }

        #endregion
    }
}
