// Stand-in for an alarm panel device: answers one connection's SNAP requests from PanelState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MonitoringEvent;

namespace Panel
{
    /// <summary>
    /// One programming session (one TCP connection): the access level granted by P, the block
    /// buffer filled by B and the map being written by W until c commits it. Every reply is
    /// computed from the request and the panel state; null means the request has no reply.
    /// </summary>
    public class SnapSession
    {
        private static readonly Encoding Ascii = Encoding.ASCII;

        private readonly PanelState _state;
        private readonly byte[] _blockBuffer = new byte[256];
        private readonly Dictionary<byte, byte[]> _sectorBuffers = new Dictionary<byte, byte[]>();
        private byte[] _staging;
        private bool _firmwareUnlocked;

        public SnapSession(PanelState state)
        {
            _state = state;
        }

        /// <summary>
        /// The access level lives in the panel, not in the connection: it lasts while requests
        /// keep coming (PanelState.LoginTime after the last one), so a job that reconnects stays
        /// logged in, as with the Bluetooth link.
        /// </summary>
        private char Level
        {
            get => _state.LoggedInUntil > DateTime.Now ? _state.Level : (char)AuthorizationType.None;
            set
            {
                _state.Level = value;
                _state.LoggedInUntil = DateTime.Now + PanelState.LoginTime;
            }
        }

        public byte[] Handle(byte[] request)
        {
            if (request.Length == 0)
            {
                return null;
            }

            lock (_state)
            {
                if (_state.LoggedInUntil > DateTime.Now)
                {
                    _state.LoggedInUntil = DateTime.Now + PanelState.LoginTime;
                }

                switch ((char)request[0])
                {
                    case 'C': return DeviceInfoReply(request);
                    case 'P': return Login(request);
                    case 'G': return Read(request);
                    case 'B': return FillBuffer(request);
                    case 'W': return WriteBlock(request);
                    case 'c': return Commit(request);
                    case 'b': return FirmwareBlock(request);
                    case 'd': return DateTimeReply(request);
                    case 'N': return ModulesReply(request);
                    case 'Z': Reset(); return null;
                    case 's': return Swap();
                    case 'u': return UnlockFirmware();
                    case 'y': return Reply("y", _state.FirmwareAccepted, '0');
                    case 'K': return Wireless(request);
                    case 'j': return UsersReply(request);
                    case 'L': return SnapL(request);
                    case 'w': return Sectors(request);
                    default: return null;
                }
            }
        }

        #region Helpers

        private static byte[] Bytes(string text, params byte[] tail)
        {
            return Ascii.GetBytes(text).Concat(tail).ToArray();
        }

        private static byte[] Reply(string name, bool ok, char error)
        {
            return Bytes(name, (byte)(ok ? '1' : error));
        }

        /// <summary>
        /// Text after the name, up to the zero padding.
        /// </summary>
        private static string Text(byte[] request, int start)
        {
            int end = Array.IndexOf(request, (byte)0, start);
            return Ascii.GetString(request, start, (end < 0 ? request.Length : end) - start);
        }

        private static uint BigEndian32(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        private static byte[] BigEndian(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private bool IsPanelCode(string code)
        {
            return code == _state.AdminCode || (!string.IsNullOrEmpty(_state.InstallerCode) && code == _state.InstallerCode);
        }

        private bool LoggedIn => Level == (char)AuthorizationType.Admin || Level == (char)AuthorizationType.Installer;

        #endregion

        #region Identity, login, clock

        private byte[] DeviceInfoReply(byte[] request)
        {
            int id = int.Parse(Ascii.GetString(request, 1, 2), NumberStyles.HexNumber);
            uint value = _state.GetInfo((DeviceInfo)id);
            return Bytes("C" + id.ToString("X2") + ":" + value.ToString("X8"));
        }

        /// <summary>
        /// Admin and installer codes give '1' and '2', the firmware code '4', anything else '0';
        /// after WrongCodesBeforeBlock wrong codes in a row the panel answers 'l' for a minute.
        /// </summary>
        private byte[] Login(byte[] request)
        {
            string code = Text(request, 1);
            if (_state.BlockedUntil > DateTime.Now)
            {
                Level = (char)AuthorizationType.None;
                return Bytes("P", (byte)AuthorizationType.DeviceTemporarilyBlocked);
            }

            if (code == _state.AdminCode)
            {
                Level = (char)AuthorizationType.Admin;
            }
            else if (!string.IsNullOrEmpty(_state.InstallerCode) && code == _state.InstallerCode)
            {
                Level = (char)AuthorizationType.Installer;
            }
            else if (code == _state.FirmwareCode)
            {
                Level = (char)AuthorizationType.FirmwareUpdate;
            }
            else
            {
                Level = (char)AuthorizationType.None;
                if (++_state.WrongCodes >= PanelState.WrongCodesBeforeBlock)
                {
                    _state.WrongCodes = 0;
                    _state.BlockedUntil = DateTime.Now.AddSeconds(60);
                    return Bytes("P", (byte)AuthorizationType.DeviceTemporarilyBlocked);
                }
                return Bytes("P", (byte)Level);
            }

            _state.WrongCodes = 0;
            _state.AddEvent(MonitoringEventType.ServiceBegin, (byte)(Level - '0'));
            return Bytes("P", (byte)Level);
        }

        private byte[] DateTimeReply(byte[] request)
        {
            string text = Text(request, 1);
            if (DateTime.TryParseExact("20" + text, "yyyy-MM-dd,HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime set))
            {
                _state.ClockOffset = set - DateTime.Now;
                _state.AddEvent(MonitoringEventType.TimerUpdate, 0);
            }
            return Bytes("d" + _state.Now.ToString("yy-MM-dd,HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// One (type, enabled) pair for every module type the request lists, in its order.
        /// </summary>
        private byte[] ModulesReply(byte[] request)
        {
            var reply = new List<byte>(Bytes("N1"));
            foreach (DeviceModule module in Enum.GetValues(typeof(DeviceModule)))
            {
                reply.Add((byte)module);
                reply.Add((byte)(_state.Modules.Contains(module) ? 1 : 0));
            }
            return reply.ToArray();
        }

        #endregion

        #region Memory

        /// <summary>
        /// Reads need a valid panel code in the request; the configuration map starts at 0, the
        /// event fifo at EfifoBegin. A refused or out-of-range read returns no data.
        /// </summary>
        private byte[] Read(byte[] request)
        {
            uint address = BigEndian32(request, 1);
            int length = request[5];
            string code = Text(request, 6);
            byte[] data = new byte[0];
            if (IsPanelCode(code))
            {
                if (address + length <= _state.Map.Length)
                {
                    data = _state.Map.Skip((int)address).Take(length).ToArray();
                }
                else if (address >= PanelState.EfifoBegin && address + length <= _state.EfifoEnd)
                {
                    data = _state.Efifo().Skip((int)(address - PanelState.EfifoBegin)).Take(length).ToArray();
                }
            }
            return Bytes("G").Concat(BigEndian(address)).Concat(new[] { (byte)data.Length }).Concat(data).ToArray();
        }

        private byte[] FillBuffer(byte[] request)
        {
            byte offset = request[1];
            byte length = request[2];
            int stored = Math.Min(length, _blockBuffer.Length - offset);
            Array.Copy(request, 3, _blockBuffer, offset, Math.Min(stored, request.Length - 3));
            return new[] { (byte)'B', offset, (byte)stored };
        }

        /// <summary>
        /// Writing needs a login, except while defaults restoral is not locked.
        /// </summary>
        private bool MayWrite => LoggedIn || !_state.DefaultsRestoralLock;

        private byte[] WriteBlock(byte[] request)
        {
            uint address = BigEndian32(request, 1);
            byte offset = request[5];
            int length = request[6] << 8 | request[7];
            if (!MayWrite)
            {
                return Bytes("W", (byte)'a');
            }
            if (offset + length > _blockBuffer.Length)
            {
                return Bytes("W", (byte)'b');
            }
            if (address + length > _state.Map.Length)
            {
                return Bytes("W", (byte)'m');
            }

            _staging = _staging ?? (byte[])_state.Map.Clone();
            Array.Copy(_blockBuffer, offset, _staging, address, length);
            return Bytes("W", (byte)'1');
        }

        private byte[] Commit(byte[] request)
        {
            int length = request[6] << 8 | request[7];
            if (!MayWrite)
            {
                return Bytes("c", (byte)'a');
            }
            if (_staging == null || length > _staging.Length)
            {
                return Bytes("c", (byte)'s');
            }

            bool taken = _state.CommitMap(_staging.Take(length).ToArray());
            _staging = null;
            if (taken)
            {
                _state.AddEvent(MonitoringEventType.ServiceEnd, 0);
            }
            return Bytes("c", (byte)(taken ? '1' : '0'));
        }

        #endregion

        #region Firmware

        private byte[] FirmwareBlock(byte[] request)
        {
            if (!_firmwareUnlocked)
            {
                return Bytes("b", (byte)'0');
            }

            int address = (int)BigEndian32(request, 1);
            int length = request[5] << 8 | request[6];
            var image = _state.FirmwareImage;
            while (image.Count < address + length)
            {
                image.Add(0xFF);
            }
            for (int i = 0; i < length; i++)
            {
                image[address + i] = request[7 + i];
            }
            return Bytes("b", (byte)'1');
        }

        /// <summary>
        /// The update is unlocked for a session logged in with the firmware code.
        /// </summary>
        private byte[] UnlockFirmware()
        {
            _firmwareUnlocked = Level == (char)AuthorizationType.FirmwareUpdate;
            if (_firmwareUnlocked)
            {
                _state.FirmwareImage.Clear();
            }
            return Reply("u", _firmwareUnlocked, 'a');
        }

        private byte[] Swap()
        {
            bool ok = _firmwareUnlocked && _state.FirmwareImage.Count > 0;
            _state.SwapPending = ok;
            return Bytes("s", (byte)(ok ? '1' : 0));
        }

        /// <summary>
        /// A restart ends the session's login and modes; a swapped image is taken at restart.
        /// </summary>
        private void Reset()
        {
            _state.FirmwareAccepted = _state.SwapPending;
            if (_state.SwapPending)
            {
                // The swapped image runs from now on: its version is the one the panel reports.
                // An image that carries no version (not an .efi2 file) keeps the version the panel had.
                var firmwareService = new Application.Core.Services.FirmwareService();
                try
                {
                    _state.FirmwareVersion = firmwareService.ToUint(firmwareService.GetFirmwareVersion(_state.FirmwareImage.ToArray()));
                }
                catch (Exception)
                {
                }
            }
            _state.SwapPending = false;
            _state.Restarts++;
            _state.Mode = 'n';
            Level = (char)AuthorizationType.None;
            _firmwareUnlocked = false;
            _state.AddEvent(MonitoringEventType.Notification, 0);
        }

        #endregion

        #region Wireless (SnapK)

        private byte[] Wireless(byte[] request)
        {
            char command = (char)request[1];
            string name = Ascii.GetString(request, 0, 2);
            switch (command)
            {
                case 'p':
                    _listening = true;
                    return Reply(name, true, '0');
                case 's':
                    _listening = false;
                    return Reply(name, true, '0');
                case 'g':
                case 'G':
                    return Heard(name);
            }

            name = Ascii.GetString(request, 0, 3);
            char kind = (char)request[2];
            if (!_state.Wireless.TryGetValue(kind, out var devices))
            {
                return null;
            }

            switch (command)
            {
                case 'v':
                {
                    int count = devices.Count == 0 ? 0 : (int)(devices.Keys.Max() / 8 + 1);
                    var bitmap = new byte[count];
                    foreach (uint id in devices.Keys)
                    {
                        bitmap[id / 8] |= (byte)(1 << (int)(id % 8));
                    }
                    return Bytes(name, (byte)count).Concat(bitmap).ToArray();
                }
                case 'i':
                {
                    uint id = uint.Parse(Text(request, 3), NumberStyles.HexNumber);
                    var reply = Bytes(name).Concat(BitConverter.GetBytes((short)0));
                    return devices.TryGetValue(id, out var record)
                        ? reply.Concat(new[] { (byte)'1' }).Concat(record.ToBytes()).ToArray()
                        : reply.Concat(new[] { (byte)'0' }).ToArray();
                }
                case 'a':
                {
                    var record = WirelessRecord.FromBytes(request, 3);
                    if (record.Number >= 2040)
                    {
                        return Bytes(name, (byte)'0', (byte)'F');
                    }
                    devices[record.Number] = record;
                    return Bytes(name, (byte)'1');
                }
                case 'e':
                    devices.Clear();
                    return Bytes(name, (byte)'1');
                case 'd':
                    return devices.Remove(request[3]) ? Bytes(name, (byte)'1') : Bytes(name, (byte)'0', (byte)'N');
                case 'l':
                    return Bytes(name, (byte)Math.Min(devices.Count, 20))
                        .Concat(devices.Values.Take(20).SelectMany(r => r.ToBytes())).ToArray();
                default:
                    return null;
            }
        }

        private bool _listening;

        /// <summary>
        /// While listening, the next transmitter in range is heard once: its serial number in the
        /// fixed part, its counter (one more per press) in the decrypted part. The stand-in has no
        /// KeeLoq key, so the encrypted part is left 0.
        /// </summary>
        private byte[] Heard(string name)
        {
            if (!_listening || _state.TransmittersInRange.Count == 0)
            {
                return Bytes(name, (byte)'0');
            }

            uint serial = _state.TransmittersInRange.Dequeue();
            _state.TransmitterCounters.TryGetValue(serial, out ushort counter);
            _state.TransmitterCounters[serial] = ++counter;
            return Bytes(name, (byte)'1')
                .Concat(BitConverter.GetBytes(0u))
                .Concat(BitConverter.GetBytes((uint)counter))
                .Concat(BitConverter.GetBytes(serial))
                .Concat(new byte[] { 0 })
                .ToArray();
        }

        #endregion

        #region Users

        private byte[] UsersReply(byte[] request)
        {
            string name = Ascii.GetString(request, 0, 2);
            switch ((char)request[1])
            {
                case 'v':
                {
                    int count = _state.Users.Count == 0 ? 0 : _state.Users.Keys.Max() / 8 + 1;
                    var bitmap = new byte[count];
                    foreach (byte id in _state.Users.Keys)
                    {
                        bitmap[id / 8] |= (byte)(1 << (id % 8));
                    }
                    return Bytes(name, (byte)count).Concat(bitmap).ToArray();
                }
                case 'g':
                {
                    string idText = Ascii.GetString(request, 2, 2);
                    byte id = byte.Parse(idText, NumberStyles.HexNumber);
                    if (!IsPanelCode(Text(request, 4)))
                    {
                        return Bytes(name + idText + "a");
                    }
                    return _state.Users.TryGetValue(id, out var record)
                        ? Bytes(name + idText + "1").Concat(record).ToArray()
                        : Bytes(name + idText + "N");
                }
                case 's':
                {
                    string idText = Ascii.GetString(request, 2, 2);
                    byte id = byte.Parse(idText, NumberStyles.HexNumber);
                    // The code closes the request with no terminator: the record is what lies
                    // between the id and a panel code at the end of the data.
                    int end = request.Length;
                    while (end > 4 && request[end - 1] == 0)
                    {
                        end--;
                    }
                    string code = new[] { _state.AdminCode, _state.InstallerCode }
                        .Where(c => !string.IsNullOrEmpty(c))
                        .FirstOrDefault(c => end - 4 >= c.Length && Ascii.GetString(request, end - c.Length, c.Length) == c);
                    if (code == null)
                    {
                        return Bytes(name + idText + "a");
                    }
                    _state.Users[id] = request.Skip(4).Take(end - code.Length - 4).ToArray();
                    return Bytes(name + idText + "1");
                }
                case 'd':
                {
                    string idText = Ascii.GetString(request, 2, 2);
                    byte id = byte.Parse(idText, NumberStyles.HexNumber);
                    if (!IsPanelCode(Text(request, 4)))
                    {
                        return Bytes(name + idText + "a");
                    }
                    return Bytes(name + idText + (_state.Users.Remove(id) ? "1" : "N"));
                }
                case 'r':
                    return Bytes(name, (byte)_state.UsersBlock.Length).Concat(_state.UsersBlock).ToArray();
                case 'w':
                    // The old users block is written whole: one record per user of the model, the
                    // rest of the frame is padding.
                    _state.UsersBlock = request.Skip(2).Take(Math.Min(_state.UsersBlockSize, request.Length - 2)).ToArray();
                    return Bytes(name);
                default:
                    return null;
            }
        }

        #endregion

        #region SnapL

        /// <summary>
        /// The group char of a stored device, as the app names the groups: smart (Z-Wave) devices
        /// 'h', tags and remotes 'R', detectors, keypads and sirens 'Z'.
        /// </summary>
        private static char GroupOf(string text)
        {
            var sections = text.Split(':').Where(s => s.Length > 0).Select(s => s[0]).ToList();
            if (sections.Any(c => c == 'h' || c == 'T' || c == 'C'))
            {
                return 'h';
            }
            if (sections.Any(c => c == 'b' || c == 'F' || c == 'u'))
            {
                return 'R';
            }
            return 'Z';
        }

        /// <summary>
        /// 'A' lists every device but the smart ones, 'o' every device.
        /// </summary>
        private IEnumerable<uint> IdsOf(char group)
        {
            return _state.SnapLDevices
                .Where(d => group == 'o' || (group == 'A' ? GroupOf(d.Value) != 'h' : GroupOf(d.Value) == group))
                .Select(d => d.Key);
        }

        private static byte[] LReply(string name, char type, bool ok, char error, string data = null)
        {
            var text = name + type + (ok ? "1" : "0" + error);
            if (ok && data != null)
            {
                text += ":" + data;
            }
            return Bytes(text);
        }

        private byte[] SnapL(byte[] request)
        {
            string name = Ascii.GetString(request, 0, 2);
            string text = Text(request, 2);
            if (!LoggedIn && name != "Ln")
            {
                return LReply(name, 'A', false, 'N');
            }

            switch (name)
            {
                case "LL":
                {
                    char type = text[0];
                    uint from = text.Length > 1 ? uint.Parse(text.Substring(1)) : 0;
                    // As many ids as fit one frame with the NUL that closes them.
                    var ids = new List<string>();
                    int room = SnapFrame.SizeTable.Last() - 6;
                    foreach (uint id in IdsOf(type).Where(i => i >= from))
                    {
                        int need = id.ToString().Length + (ids.Count > 0 ? 1 : 0);
                        if (need > room)
                        {
                            break;
                        }
                        room -= need;
                        ids.Add(id.ToString());
                    }
                    return LReply(name, type, true, 'N', string.Join(",", ids)).Concat(new byte[] { 0 }).ToArray();
                }
                case "LR":
                {
                    uint id = uint.Parse(text.Split(',')[0].Split(':')[0]);
                    return _state.SnapLDevices.TryGetValue(id, out var device)
                        ? LReply(name, GroupOf(device), true, 'N', id + ":" + device).Concat(new byte[] { 0 }).ToArray()
                        : LReply(name, 'A', false, 'N');
                }
                case "LW":
                {
                    int colon = text.IndexOf(':');
                    if (colon <= 0 || !uint.TryParse(text.Substring(0, colon), out uint id))
                    {
                        return LReply(name, 'A', false, 'F');
                    }
                    string device = text.Substring(colon + 1);
                    // Id 0 names a stored Z-Wave device by its address (N section): only the sent
                    // sections change, the rest of its record stays.
                    string address = device.Split(':').FirstOrDefault(s => s.StartsWith("N"));
                    if (id == 0 && address != null && _state.SnapLDevices.TryGetValue(Convert.ToUInt32(address.Substring(1), 16), out var stored))
                    {
                        id = Convert.ToUInt32(address.Substring(1), 16);
                        var sent = device.Split(':').ToList();
                        device = string.Join(":", stored.Split(':').Where(o => !sent.Any(n => n.Length > 0 && o.Length > 0 && n[0] == o[0])).Concat(sent));
                    }
                    _state.SnapLDevices[id] = device;
                    return LReply(name, GroupOf(device), true, 'F');
                }
                case "LD":
                {
                    foreach (var id in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        _state.SnapLDevices.Remove(uint.Parse(id));
                    }
                    return LReply(name, 'A', true, 'N');
                }
                case "LC":
                {
                    int colon = text.IndexOf(':');
                    uint id = uint.Parse(colon < 0 ? text : text.Substring(0, colon));
                    if (!_state.SnapLDevices.TryGetValue(id, out var device))
                    {
                        return LReply(name, 'A', false, 'N');
                    }
                    var asked = colon < 0 ? new string[0] : text.Substring(colon + 1).Split(':');
                    var values = device.Split(':').Where(s => asked.Any(a => a.Length > 1 && s.StartsWith(a + "l")));
                    return LReply(name, GroupOf(device), true, 'N', id + ":" + string.Join(":", values)).Concat(new byte[] { 0 }).ToArray();
                }
                case "Ln":
                    _state.Mode = 'n';
                    return LReply(name, 'A', true, 'N');
                case "La":
                case "Lp":
                case "Lu":
                case "Ld":
                    _state.Mode = name[1];
                    return LReply(name, text.Length > 0 ? text[0] : 'A', true, 'N');
                case "Lr":
                    return DetectSmart(name, text.Length > 0 ? text[0] : 'A');
                case "LF":
                    return LReply(name, 'A', true, 'N');
                case "LG":
                    return LReply(name, text.Length > 0 ? text[0] : 'A', true, 'N');
                default:
                    return null;
            }
        }

        /// <summary>
        /// In pairing mode the next smart device in range joins under its address (or the next free id); in
        /// unpairing mode the stored device with its serial number leaves. The reply carries
        /// "id:sections", or "0" while nothing happened.
        /// </summary>
        private byte[] DetectSmart(string name, char type)
        {
            if ((_state.Mode != 'p' && _state.Mode != 'u') || _state.SmartDevicesInRange.Count == 0)
            {
                return LReply(name, type, true, 'N', "0");
            }

            string device = _state.SmartDevicesInRange.Dequeue();
            if (_state.Mode == 'p')
            {
                // A Z-Wave device joins under its address, the serial number its N section gives.
                string address = device.Split(':').FirstOrDefault(s => s.StartsWith("N"));
                uint id = address != null ? Convert.ToUInt32(address.Substring(1), 16)
                    : _state.SnapLDevices.Count == 0 ? 1 : _state.SnapLDevices.Keys.Max() + 1;
                _state.SnapLDevices[id] = device;
                return LReply(name, type, true, 'N', id + ":" + device).Concat(new byte[] { 0 }).ToArray();
            }

            string serial = device.Split(':').FirstOrDefault(s => s.StartsWith("N"));
            var stored = _state.SnapLDevices.FirstOrDefault(d => d.Value.Split(':').Contains(serial));
            if (serial == null || stored.Value == null)
            {
                return LReply(name, type, true, 'N', "0");
            }
            _state.SnapLDevices.Remove(stored.Key);
            return LReply(name, type, true, 'N', stored.Key + ":" + stored.Value).Concat(new byte[] { 0 }).ToArray();
        }

        #endregion

        #region Smart-home sectors

        private byte[] Sectors(byte[] request)
        {
            char type = (char)request[1];
            switch (type)
            {
                case 'i':
                {
                    uint mask = 0;
                    foreach (byte index in _state.Sectors.Keys)
                    {
                        mask |= 1u << (index % 32);
                    }
                    return Bytes("w1" + PanelState.SectorSize.ToString("X4") + PanelState.SectorSize.ToString("X4")
                                 + PanelState.SectorsCount.ToString("X2") + mask.ToString("X8"));
                }
                case 'w':
                {
                    byte index = request[2];
                    int offset = BitConverter.ToUInt16(request, 3);
                    int length = request[5];
                    if (index == 0 || index > PanelState.SectorsCount || offset + length > PanelState.SectorSize)
                    {
                        return Bytes("w0");
                    }
                    if (!_sectorBuffers.TryGetValue(index, out var buffer))
                    {
                        buffer = Enumerable.Repeat((byte)0xFF, PanelState.SectorSize).ToArray();
                        _sectorBuffers[index] = buffer;
                    }
                    Array.Copy(request, 6, buffer, offset, length);
                    return Bytes("w1");
                }
                case 's':
                {
                    byte index = request[2];
                    if (!_sectorBuffers.TryGetValue(index, out var buffer))
                    {
                        return Bytes("w0");
                    }
                    _state.Sectors[index] = buffer;
                    _sectorBuffers.Remove(index);
                    return Bytes("w1");
                }
                case 'r':
                {
                    byte index = request[2];
                    int offset = BitConverter.ToUInt16(request, 3);
                    int length = request[5];
                    if (!_state.Sectors.TryGetValue(index, out var sector) || offset + length > sector.Length)
                    {
                        return Bytes("w0");
                    }
                    return Bytes("w1", index).Concat(BitConverter.GetBytes((ushort)offset)).Concat(new[] { (byte)length })
                        .Concat(sector.Skip(offset).Take(length)).ToArray();
                }
                case 'f':
                {
                    byte index = request[2];
                    if (index == 0xFF)
                    {
                        _state.Sectors.Clear();
                    }
                    else
                    {
                        _state.Sectors.Remove(index);
                    }
                    return Bytes("w1");
                }
                case 'x':
                {
                    // A scene runs when a stored script holds its name; a leading length byte,
                    // if the name came with one, is not part of it.
                    string scene = request.Length > 2 && request[2] < 0x20 ? Text(request, 3) : Text(request, 2);
                    byte[] nameBytes = Encoding.UTF8.GetBytes(scene);
                    bool found = scene.Length > 0 && _state.Sectors.Values.Any(s => Contains(s, nameBytes));
                    return Bytes("w", (byte)(found ? '1' : '0'));
                }
                default:
                    return null;
            }
        }

        private static bool Contains(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
