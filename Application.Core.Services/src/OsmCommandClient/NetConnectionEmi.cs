/*
 * Emulates a device connection without a network, using files under a folder named by device type
 * plus serial number. Open loads the device's config, attributes and history (efifo) files into an
 * in-memory memory map, detector and remote tables, and a history byte array. Send routes client
 * XML: each message of a packet goes to DeviceAction, and the reply XML is appended to a shared
 * byte buffer that Read drains. Commands that change the tables or memory map set _configChanged.
 * A closing "</xml_al" string or Close then calls Save, which archives the old config file and
 * writes a new one. The handlers use state that Open loads, so Open must succeed before packets
 * are sent.
 */
using Application.Core.DataContext;
using Application.Core.Exceptions;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models.Emi;
using Application.Core.Utils;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient {
    public class NetConnectionEmi : INetConnection {
        #region Private Constants

        /// <summary>
        /// Relative root folder of the emulated devices. Each device has a subfolder holding the
        /// three files named below.
        /// </summary>
        private const string _devicesFolder = "MockOsmDevices";
        private const string _configFile = "config.emi";
        private const string _attributesFile = "attributes.txt";
        private const string _efifoFile = "efifo.txt";

        #endregion
        #region Private Fields

        /// <summary>
        /// Stays null until LoadConfig builds it. Connected and CanSend test only this field.
        /// </summary>
        private IDevice _device = null;
        /// <summary>
        /// Keyed by the number before ':' in attributes.txt. Entries 27 and 28 give the history
        /// address range in Open.
        /// </summary>
        private Dictionary<int, DeviceAttribute> _attributes;
        /// <summary>
        /// Wireless input id to serial number. CPDELDETECTORS replaces the table and CPADDDETECTOR
        /// adds to it. GetDetectors and Save read it back.
        /// </summary>
        private Dictionary<short, uint> _detectors;
        /// <summary>
        /// Remote controller id to serial number, handled like _detectors through the keyfob
        /// commands.
        /// </summary>
        private Dictionary<uint, uint> _remotes;
        /// <summary>
        /// Serialized device config served by raw reads. Raw writes can grow it, and an encoded
        /// write can shorten it.
        /// </summary>
        private byte[] _memoryMap;
        /// <summary>
        /// Covers addresses _efifoStart up to but not including _efifoEnd; index 0 is address
        /// _efifoStart.
        /// </summary>
        private byte[] _efifo = new byte[0];
        private uint _efifoStart = 0;
        private uint _efifoEnd = 0;
        /// <summary>
        /// Set by every command that changes the tables or memory map. Save writes only while it is
        /// true and clears it after writing.
        /// </summary>
        private bool _configChanged = false;
        /// <summary>
        /// Post-incremented for each request packet, so the first reply packet gets sq 0.
        /// </summary>
        private int _packetSq = 0;
        private OsmDeviceConnection _gprs = null;
        /// <summary>
        /// ParsePacket appends and Read drains under a lock on this object. The Buffer instance
        /// must therefore stay the same; only its Content array is replaced.
        /// </summary>
        private Buffer _responseBuffer = new Buffer { Content = new byte[0] };

        private readonly IEmiService _emiService;
        private readonly IFileService _fileService;
        private readonly IDeviceService _deviceService;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IWirelessDeviceService _wirelessDeviceService;
        private readonly ICryptographyService _cryptographyService;
        private readonly IUserService _userService;
        private readonly Logger _logger;
        #endregion

        #region Constructor

        /// <summary>
        /// Simulate connection to device
        /// </summary>
        public NetConnectionEmi(IFileService fileService) {
            // All services are built here from a null data context and local helpers; only the
            // file service comes from the caller.
            IDataContext dataContext = null;
            _fileService = fileService;
            CrcService crcService = new CrcService();
            BinarySerializeService binarySerializeService = new BinarySerializeService();

            _wirelessDeviceService = new WirelessDeviceService(dataContext);
            _cryptographyService = new CryptographyService();
            _userService = new UserService(dataContext, crcService, _cryptographyService);
            _memoryMapService = new MemoryMapService(binarySerializeService, _cryptographyService, new CrcService());
            _emiService = new EmiService(_memoryMapService, null, new CryptographyService(), _wirelessDeviceService, new SmartDeviceService(null), _userService, crcService);
            _deviceService = new DeviceService(_wirelessDeviceService, _memoryMapService, binarySerializeService, null);
            _logger = LogManager.GetCurrentClassLogger();
        }
        #endregion

        #region Public Methods

        public void Open(OsmDeviceConnection gprs) {
            bool ok = false;
            _gprs = gprs;
            Exception ex = null;
            try {
                // Type text and serial are joined with no separator to name the device folder.
                string devicePath = gprs.DeviceType.ToString() + gprs.SerialNumber;
                LoadConfig(devicePath, _configFile);
                // A reopened connection starts from the files on disk, so no earlier edits count
                // as pending.
                _configChanged = false;
                _attributes = LoadAttributes(devicePath, _attributesFile);
                // Attributes 27 and 28 must be present. A missing key throws, and the throw is
                // passed on below.
                _efifoStart = _attributes[27].Value;
                _efifoEnd = _attributes[28].Value;
                _efifo = LoadEfifo(devicePath, _efifoFile, _efifoStart, _efifoEnd);
                ok = true;
            }
            catch(Exception exception) {
                ex = exception;
            }

            // Any loading failure is re-raised. Fields assigned before the failure keep their new
            // values.
            if (!ok) {
                throw ex;
            }
        }

        #endregion

        #region Private EMI Methods

        private void LoadConfig(string devicePath, string configFile) {
            _logger.Info("Opening " + devicePath + "/config.emi");
            string path = Path.Combine(_devicesFolder, devicePath, configFile);
            byte[] binaryConfig = _fileService.LoadBinaryFile(path);
            // The binary file becomes an EmiConfig, then a device created with admin
            // authorization. The device's Config is then serialized into the memory map that raw
            // reads use.
            EmiConfig emiConfig =  _emiService.Deserialize(binaryConfig);
            _device = _deviceService.CreateNewDevice(emiConfig, AuthorizationType.Admin);
            _memoryMap = _memoryMapService.Serialize(_device.Config, 0);

            _detectors = new Dictionary<short, uint>();
            _remotes = new Dictionary<uint, uint>();
            // Only TALROLOR devices fill the detector and remote tables; other devices leave them
            // empty.
            if (_device is ITalrolorDevice) {

                // Dictionary.Add throws on a repeated id, so duplicate ids in the config make Open
                // fail.
                foreach (var wi in ((ITalrolorDevice)_device).WirelessInputs) {
                    _detectors.Add(wi.Id, wi.WirelessDevice.SerialNumber);
                }
                foreach (var rc in ((ITalrolorDevice)_device).RemoteControllers) {
                    _remotes.Add(rc.Id, rc.WirelessDevice.SerialNumber);
                }
            }
        }

        /// <summary>
        /// Open and parse attributes file.
        /// </summary>
        /// <param name="devicePath">The relative path of device folder.</param>
        /// <param name="attributesFile">The name of attributes file.</param>
        /// <returns>The attributes</returns>
        private Dictionary<int, DeviceAttribute> LoadAttributes(string devicePath, string attributesFile) {
            Dictionary<int, DeviceAttribute> attributes = new Dictionary<int, DeviceAttribute>();
            _logger.Log(LogLevel.Info, "Opening " + devicePath + "/" + attributesFile);
            string path = Path.Combine(_devicesFolder, devicePath, attributesFile);
            string[] lines = _fileService.LoadTextFile(path).Split('\n');

            foreach(string l in lines) {
                int checkPos = l.IndexOf('#');
                // Text after '#' is dropped, then the line is split on ':'. Only lines with
                // exactly two parts are used. For example, "27: 4096 # start" gives key "27" and
                // value "4096" after trimming.
                string[] values = (checkPos == -1 ? l : l.Substring(0, checkPos)).Split(':');

                if(values.Count() == 2) {
                    int index = -1;
                    int.TryParse(values[0], out index);
                    DeviceAttribute da = new DeviceAttribute(values[1].Trim());
                    if(index >= 0) {
                        // A later line with the same index replaces the earlier one.
                        attributes[index] = da;
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Open and parse history (efifo) file.
        /// Each line holds a command header with the address range followed by the hex values.
        /// </summary>
        /// <param name="devicePath">The relative path of device folder.</param>
        /// <param name="efifoFile">The name of efifo file.</param>
        /// <param name="minAddr">The parameter defines the lower bound of request.</param>
        /// <param name="maxAddr">The parameter defines the upper bound of request.</param>
        /// <returns>The history bytes from minAddr to maxAddr.</returns>
        private byte[] LoadEfifo(string devicePath, string efifoFile, uint minAddr, uint maxAddr) {
            // Fill omitted addresses with 0xFF
            byte[] efifo = new byte[maxAddr - minAddr];
            // The size is maxAddr - minAddr in uint arithmetic, so maxAddr must not be below
            // minAddr. Addresses that no line covers stay 0xFF.
            for (int i = 0; i < efifo.Length; efifo[i++] = 0xFF) ;

            // Parse efifo.txt file and overwrite current efifo
            _logger.Log(LogLevel.Info, "Opening " + devicePath + "/" + efifoFile);
            string path = Path.Combine(_devicesFolder, devicePath, efifoFile);
            string[] lines = _fileService.LoadTextFile(path).Split('\n');
            int lineCount = 0;
            bool loadStatus = true;
            foreach (string l in lines) {
                lineCount++;
                int checkPos = l.IndexOf('#');
                string line = checkPos == -1 ? l.Trim() : l.Substring(0, checkPos).Trim();
                // Line layout: 6 leading characters, 8 hex digits for the start address, 8 for the
                // end address, then the data as hex. Lines of 22 characters or fewer are skipped.
                if (line.Length > 22) {
                    // The flag becomes true again only after a complete copy. A parse exception or
                    // a range mismatch leaves it false.
                    loadStatus = false;
                    uint iBegin = 0;
                    uint iEnd = 0;
                    try {
                        iBegin = uint.Parse(line.Substring(6, 8), NumberStyles.HexNumber);
                        iEnd = uint.Parse(line.Substring(14, 8), NumberStyles.HexNumber);
                        if (iBegin >= minAddr &&
                            iEnd > iBegin &&
                            iEnd <= maxAddr &&
                            line.Length - 22 == (iEnd - iBegin) * 2) {
                            byte[] bytes = Converters.HexToByteArray(line.Substring(22), false);
                            if (bytes.Length == (iEnd - iBegin)) {
                                // The destination offset is relative to minAddr. With minAddr
                                // 0x100 and start 0x104, the bytes go to index 4.
                                Array.Copy(bytes, 0, efifo, iBegin - minAddr, iEnd - iBegin);
                                loadStatus = true;
                            }
                        }
                    } catch (Exception) {
                    }

                    if (!loadStatus) {
                        _logger.Error(string.Format("Error in history file {0} at line {1}", efifoFile, lineCount));
                        // Loading stops at the first bad line. Data from earlier lines stays in
                        // place, and later lines are never read.
                        break;
                    }
                }
            }

            // Return reloaded efifo
            return efifo;
        }

        #region INetConnection

        /// <summary>
        /// Can send command (send free)
        /// </summary>
        public bool CanSend { get { return Connected; } }

        /// <summary>
        /// Is device connected
        /// </summary>
        public bool Connected { get { return _device != null; } }

        /// <summary>
        /// Send command
        /// </summary>
        /// <param name="data"></param>
        public void Send(string data) {
            // The leading token ends at the first '>' or the first space, whichever comes first.
            // "<packet sq=..." gives "<packet", and "</xml_al>" gives "</xml_al".
            int iEnd = data.IndexOf(">");
            int iEnd2 = data.IndexOf(" ");
            if (iEnd2 > -1 && iEnd > iEnd2) iEnd = iEnd2;
            // Without a '>', iEnd stays -1 and the string is ignored, even if it contains a space.
            if (iEnd > 0) {
                switch (data.Substring(0, iEnd)) {
                    case "<?xml":
                        break;
                    case "<packet":
                        ParsePacket(data);
                        break;
                    case "</xml_al":
                        // The closing tag of the client's stream triggers Save.
                        Save();
                        break;
                        default:
                        break;
                }
            }

        }
        private void ParsePacket(string data) {
            OsmPacket request = Deserialize(data);

            // One reply packet object is reused for every request message. Its MessageList is
            // replaced each time and serialized separately, so every message yields its own packet
            // XML with the same sq.
            OsmPacket resp = new OsmPacket {
                sq = _packetSq++,
                id = "CS",
                count = 1,
                rep = 1
            };

            foreach (var requestMsg in request.MessageList) {
                resp.MessageList = DeviceAction(requestMsg);
                string xml = resp.ToXML();
                // A new array is filled and swapped in under the lock, so Read never sees a partly
                // appended reply.
                lock (_responseBuffer) {
                    int l = _responseBuffer.Content.Length;
                    byte[] buffer = new byte[l + xml.Length];
                    for (int i = 0; i < l; i++) buffer[i] = _responseBuffer.Content[i];
                    // Each char is stored as its low 8 bits, so the byte count equals xml.Length.
                    for (int i = 0; i < xml.Length; i++) buffer[l + i] = (byte)xml[i];
                    _responseBuffer.Content = buffer;
                }
            }
        }

        /// <summary>
        /// Device actions response for requested command from client.
        /// </summary>
        /// <param name="request">The command from client.</param>
        /// <returns>The request handle by Device.</returns>
        private List<OsmMessage> DeviceAction(OsmMessage request) {
            List<OsmMessage> messages = new List<OsmMessage>();
            OsmMessage m = null;
            // Unknown commands leave m null and produce an empty message list.
            switch (request.Command) {
                case "getConnectorsState":
                    m = new OsmMessage {
                        Sq = request.Sq,
                        Command = "connectorsState",
                        Connectors = new List<OsmConnector>() {
                            new OsmConnector(){ name="TALROLOR", type="TCP", state="WORKING", messagesIn=0,  messagesOut=0, bytesIn=0,  bytesOut=0, connectionCount = 0, errorCount = 0 }
                        }
                    };
                    break;
                // This case yields two messages: the device entry, added here, and a trailing
                // message with empty type and serial, added after the switch.
                case "queryDevices":
                    m = new OsmMessage {
                        Sq = request.Sq,
                        Command = "deviceEntry",
                        Schema = _gprs.DeviceType.ToString(),
                        Type = _gprs.DeviceType.ToString().ToLower(),
                        Sn = _gprs.SerialNumber,
                        Ac = "",
                        Phone = "",
                        Key = "",
                        Src = "TALROLOR",
                        ConnectTime = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss"),
                        Cipher = "AES",
                    };
                    messages.Add(m);
                    m = new OsmMessage {
                        Sq = request.Sq,
                        Type = "",
                        Sn = ""
                    };
                    break;
                case "getDeviceRecvBufferSize":
                    m = new OsmMessage {
                        Sq = request.Sq,
                        Command = "deviceRecvBufferSize",
                        Size= "512"
                    };
                    break;
                // Acknowledged with an empty command; nothing in the emulated device changes.
                case "editDevice":
                    m = new OsmMessage {
                        Sq = request.Sq,
                        Command = ""
                    };
                    break;
                case "sendAnyCommand":
                    // The decoders can return null, which adds no message.
                    m = DecodeAnyCommand(request);
                    break;
                case "sendAnyCommandRaw":
                    m = DecodeAnyCommandRaw(request);
                    break;
                default:
                    break;
            }

            if (m != null) {
                messages.Add(m);
            }

            return messages;
        }

        private string GetDetectors()
        {
            // Builds "id:serial" pairs joined by commas, or "EEMPTY" when the table is empty. Save
            // feeds this text back through ConvertToWirelessDevices, so both must keep the same
            // format.
            string detectors = null;
            if (_detectors.Count > 0)
            {
                List<string> dets = new List<string>();
                foreach (KeyValuePair<short, uint> det in _detectors)
                {
                    string res = det.Key.ToString() + ":" + det.Value.WirelessDeviceSerialNumberToString();
                    dets.Add(res);
                }
                detectors = string.Join(",", dets);
            }
            else
            {
                detectors = "EEMPTY";
            }
            return detectors;            
        }

        private string GetKeyfobs()
        {
            // Same format as GetDetectors, built from the remote controller table.
            string remotes = null;
            if (_remotes.Count > 0)
            {
                List<string> ress = new List<string>();
                foreach (KeyValuePair<uint, uint> res in _remotes)
                {
                    string rem = res.Key.ToString() + ":" + res.Value.WirelessDeviceSerialNumberToString();
                    ress.Add(rem);
                }
                remotes = string.Join(",", ress);
            }
            else
            {
                remotes = "EEMPTY";
            }
            return remotes;
        }
        /// <summary>
        /// Evaluate AnyCommand from client on simulated Device.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private OsmMessage DecodeAnyCommand(OsmMessage msg) {
            OsmMessage m = null;
            string command = msg.DeviceCommand;
            string cmd = "";
            string par = "";
            string res = "";

            //parse command string
            int i = command.IndexOf("=");
            // The text splits at the first '='. "GETATTRIBUTE=27" gives cmd "GETATTRIBUTE" and par
            // "27". Without '=', par stays empty.
            if (i == -1) {
                cmd = command;
            } else {
                cmd = command.Substring(0, i);
                par = command.Substring(i + 1);
            }

            switch (cmd) {
            case "GETATTRIBUTE":
                int attIdx = -1;
                int.TryParse(par, out attIdx);
                // array bounds check
                if (attIdx >= 0 && _attributes.ContainsKey(attIdx)) {
                    // The reply looks like "ATTRIBUTE(27):" followed by the raw value. A missing
                    // index leaves res empty, so no reply is sent.
                    res = string.Format("ATTRIBUTE({0}):{1}", attIdx, _attributes[attIdx].ValueRaw);
                }
                break;
            case "CPGETUSERS":
                res = cmd + ":NOTALLOWED";
                break;
            case "CPGETDETECTORS":
                res = cmd + ":" + GetDetectors();
                break;
            case "CPGETKEYFOBS":
                res = cmd + ":" + GetKeyfobs();
                break;
            case "CPDELDETECTORS":
                // For non-TALROLOR devices res stays empty, so no reply is produced.
                if (_device is ITalrolorDevice) {
                    string result = "EFORMAT";
                    // Only the parameter "ALL" clears the table; any other parameter answers
                    // EFORMAT.
                    if (par == "ALL") {
                        _detectors = new Dictionary<short, uint>();
                        _configChanged = true;
                        result = "EOK";
                    }
                    res = cmd + ":" + result;
                }
                break;
            case "CPADDDETECTOR": {
                    string result = "EFORMAT";
                    // par is "id:serial", and the reply echoes it, e.g. "CPADDDETECTOR:" + par +
                    // ":EOK". Unlike CPDELDETECTORS, this case does not check the device kind.
                    uint[] svrsId = ParseWirelessInfo(par);

                    if (svrsId != null && (svrsId[0] >= 0 && svrsId[1] > 0)) {
                        // The id is cast to short. An id already in the table makes Add throw, and
                        // the exception leaves Send.
                        _detectors.Add((short)svrsId[0], svrsId[1]);
                        _configChanged = true;
                        result = "EOK";
                    }
                    res = cmd + ":" + par + ":" + result;
                }
                break;
            case "CPDELKEYFOBS": {
                    // Any parameter other than "ALL" is answered with "E..." and changes nothing.
                    string r = "E...";
                    if (par == "ALL") {
                        _remotes = new Dictionary<uint, uint>();
                        _configChanged = true;
                        r = "EOK";
                    }
                    res = cmd + ":" + r;
                }
                break;
            case "CPADDKEYFOB": {
                    string r = "E...";
                    uint[] svrsId = ParseWirelessInfo(par);
                    if (svrsId != null && (svrsId[0] >= 0 && svrsId[1] > 0)) {
                        _remotes.Add(svrsId[0], svrsId[1]);
                        _configChanged = true;
                        r = "EOK";
                    }
                    res = cmd + ":" + par + ":" + r;
                }
                break;
            default:
                break;
            }


            // An empty result means the command is not answered.
            if (res != "") {
                m = new OsmMessage {
                    Sq = msg.Sq,
                    Src = "TALROLOR",
                    Command = "",
                    SendAnyCommandResult = res,
                    Status = "SEND"
                };
            }

            return m;
        }

        /// <summary>
        /// Evaluate Raw AnyCommand from client on simulated Device
        /// If its propper read or write in allowed address space it complete requested operation
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private OsmMessage DecodeAnyCommandRaw(OsmMessage msg) {
            OsmMessage m = null;
            string command = msg.DeviceCommand;
            // Flag bits in command: 8 reads memory, 16 reads history, 1 writes memory, and 4 marks
            // the written data as encoded. Several branches can match, and a later one replaces m.
            OsmHexCommand osmHex = OsmMessage.GetAnyCommand(msg.DeviceCommand);
            if (osmHex.command > 0) {
                uint iBegin = osmHex.iBegin;
                uint iEnd = osmHex.iEnd;

                //read memory command ok
                if ((osmHex.command & 8) > 0 && iBegin < _memoryMap.Length && iEnd <= _memoryMap.Length && iBegin < iEnd) {

                    string res1 = command.Substring(0, 22) + Converters.ToHexString(_memoryMap, (int) iBegin, (int) (iEnd - iBegin));
                    m = new OsmMessage {
                        Sq = msg.Sq,
                        Src = "TALROLOR",
                        Command = "",
                        SendAnyCommandResult = res1,
                        Status = "SEND"
                    };
                }

                //get event FIFO command
                if ((osmHex.command & 16) > 0) {
                    string res = "";
                    // An out-of-range history request still gets a reply, but with an empty
                    // result; an invalid memory read gets none.
                    if (iBegin >= _efifoStart && iBegin < _efifoEnd && iEnd > iBegin && iEnd <= _efifoEnd) {
                        res = command.Substring(0, 22) + Converters.ToHexString(_efifo, (int) (iBegin - _efifoStart), (int) (iEnd - iBegin));
                    }
                    m = new OsmMessage {
                        Sq = msg.Sq,
                        Src = "TALROLOR",
                        Command = "",
                        SendAnyCommandResult = res,
                        Status = "SEND"
                    };
                }

                //write memory command ok
                if ((osmHex.command & 1) > 0 && iBegin < 0x8000 && iEnd < 0x8000 && iBegin < iEnd) {
                    bool crcEncoding = (osmHex.command & 4) > 0;
                    // The map grows to iEnd bytes; any gap between the old end and iBegin is
                    // zero-filled.
                    if (iEnd > _memoryMap.Length) {
                        byte[] map = new byte[iEnd];
                        Array.Copy(_memoryMap, 0, map, 0, _memoryMap.Length);
                        _memoryMap = map;
                    }
                    // osmHex.bytes must hold at least iEnd - iBegin bytes.
                    Array.Copy(osmHex.bytes, 0, _memoryMap, iBegin, iEnd - iBegin);
                    // A write without the encoded flag changes only the map and not
                    // _device.Config, so Save writes the earlier Config.
                    _configChanged = true;

                    if (crcEncoding) {
                        uint sn;
                        // A non-numeric serial leaves sn at 0.
                        uint.TryParse(_gprs.SerialNumber, out sn);
                        byte[] decoded = _cryptographyService.DecodeMemoryMap(_memoryMap, sn, 0);
                        // The decoded bytes overwrite the start of the map, so decoded.Length must
                        // not exceed the map length.
                        Array.Copy(decoded, _memoryMap, decoded.Length);

                        // cut off crc part in map
                        ConfigHeader hdr = new ConfigHeader();
                        hdr.Deserialize(_memoryMap);
                        // The header's PoolAddressEnd becomes the map length, and any longer tail
                        // is cut off.
                        uint mapLength = hdr.PoolAddressEnd;
                        if (_memoryMap.Length > mapLength) {
                            byte[] map = new byte[mapLength];
                            Array.Copy(_memoryMap, 0, map, 0, mapLength);
                            _memoryMap = map;
                        }

                        // Rebuilding Config from the map makes Save write the newly received
                        // config.
                        _device.Config = _memoryMapService.Deserialize(_memoryMap);
                    }

                    // A write is acknowledged by echoing only the request header.
                    string res = command.Substring(0, 22);
                    m = new OsmMessage {
                        Sq = msg.Sq,
                        Src = "TALROLOR",
                        Command = "",
                        SendAnyCommandResult = res,
                        Status = "SEND"
                    };
                }
            }
            return m;
        }

        private uint[] ParseWirelessInfo(string info) {
            uint[] data = new uint[2];
            // The text splits at the first ':' only, so the serial part may itself contain ':'.
            string[] ds = info.Split(new char[] { ':' }, 2);
            // Without a ':', the array stays {0, 0}. Callers then reject it because the serial
            // must be above 0.
            if (ds.Count() == 2) {
                try {
                    // A non-numeric id leaves data[0] at 0.
                    uint.TryParse(ds[0], out data[0]);
                    data[1] = ds[1].StringToWirelessDeviceSerialNumber();
                    // Incorrect serial number
                    if (data[1] == 0)
                        data = null;
                } catch {
                    data = null;
                }
            }
            return data;
        }

        /// <summary>
        /// Deserialize xml command from Client to OsmPacket
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        private OsmPacket Deserialize(string xmlData) {
            // Invalid XML is swallowed and yields null.
            XmlSerializer ser = new XmlSerializer(typeof(OsmPacket));
            OsmPacket xml = null;
            using (var s = new StringReader(xmlData)) {
                try {
                    xml = ser.Deserialize(s) as OsmPacket;
                } catch (Exception) {
                }
            }
            return xml;
        }

        /// <summary>
        /// Is some new data available
        /// </summary>
        public bool DataAvailable { get { return _responseBuffer.Content.Length != 0; } }

        /// <summary>
        /// Buffer length for read, not supported by the emulator
        /// </summary>
        public long Length {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Read data from buffer
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public int Read(byte[] buffer, int start, int length) {
            // Copies up to length bytes from the front and keeps the rest; returns 0 when nothing
            // is pending. Example: 100 pending and length 40 returns 40, leaving 60.
            int retval = 0;
            lock (_responseBuffer) {
                if (_responseBuffer.Content.Length != 0) {
                    retval = _responseBuffer.Content.Length;
                    if (retval > length) retval = length;
                    for (int i = 0; i < retval; i++) buffer[start + i] = _responseBuffer.Content[i];
                    _responseBuffer.Content = _responseBuffer.Content.Skip(retval).ToArray();
                }
            }
            return retval;
        }

        /// <summary>
        /// Save current device config map
        /// </summary>
        private void Save() {
            if (_configChanged) {
                // Detectors and keyfobs go back through their text form. Outputs and smart tags
                // below come unchanged from the device as loaded.
                var detectorList = _wirelessDeviceService.ConvertToWirelessDevices("CPGETDETECTORS:" + GetDetectors()).ToList();
                var detectorAndReceiversList = _wirelessDeviceService.ConvertToWirelessDevices("CPGETKEYFOBS:" + GetKeyfobs()).ToList();
                List<WirelessDevice> wirelessDevicesList = detectorList;
                wirelessDevicesList.AddRange(detectorAndReceiversList);
                // Outputs and smart tags are added only for TALROLOR devices.
                if (_device is ITalrolorDevice) {
                    var outputWirelessDevicesList = (_device as ITalrolorDevice).WirelessOutputs.Select(e => e.WirelessDevice).ToList();
                    wirelessDevicesList.AddRange(outputWirelessDevicesList);
                    var smartTagWirelessDevicesList = (_device as ITalrolorDevice).SmartTags.Select(e => e.WirelessDevice).ToList();
                    wirelessDevicesList.AddRange(smartTagWirelessDevicesList);
                }

                // Firmware and serial are written empty. Users and smart devices are null for
                // devices that are not ITalrolorDevice.
                EmiConfigInputModel emiConfigInputModel = new EmiConfigInputModel {
                    Firmware = string.Empty,
                    SerialNumber = string.Empty,
                    Type = _device.Type.ToString(),
                    Config = _device.Config,
                    Users = (_device as ITalrolorDevice)?.Users,
                    WirelessDevices = wirelessDevicesList,
                    SmartDevices = (_device as ITalrolorDevice)?.SmartDevices
                };

                byte[] binaryConfig = _emiService.Serialize(emiConfigInputModel);

                string devicePath = _gprs.DeviceType.ToString() + _gprs.SerialNumber;
                string configFile = _configFile;
                // Millisecond timestamps give each archived copy its own file name.
                string archiveFile = DateTime.Now.ToString("yyyMMdd-HHmmss-fff") + "-config.emi";
                string sourcePath = Path.Combine(_devicesFolder, devicePath, configFile);
                string archivedPath = Path.Combine(_devicesFolder, devicePath, "archived", archiveFile);
                // The existing config is moved into an "archived" folder with a timestamp name
                // before the new one is written. The folder is created if it is missing.
                Directory.CreateDirectory(Path.GetDirectoryName(archivedPath));
                // If the move throws, the new config is not written and _configChanged stays true.
                File.Move(sourcePath, archivedPath);
                _logger.Log(LogLevel.Info, "Archived " + archivedPath + "/" + configFile);
                _fileService.SaveBinaryFile(sourcePath, binaryConfig);
                _logger.Log(LogLevel.Info, "Saving " + devicePath + "/" + configFile);
                _configChanged = false;
            }
        }

        /// <summary>
        /// Close an connection
        /// </summary>
        public void Close() {
            // perform save if needed
            if (_configChanged) {
                // Only unsaved changes are written; no other state is reset.
                Save();
            }
        }
        #endregion
        #endregion
    }
}
