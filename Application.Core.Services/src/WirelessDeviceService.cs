/*
 * Creates, identifies and converts wireless device objects. The constructor scans one assembly for
 * types marked with WirelessDeviceAttribute, and GetDeviceInstance instantiates those types until
 * one's serial range contains the requested serial. TryGetDevice, which reads user text, and the
 * two ConvertToWirelessDevices overloads, which read XML records or a device answer string, all
 * resolve serials through GetDeviceInstance. When no radio id is supplied, GetNextRadioId picks
 * one by checking the context's ObservableDevice inputs, outputs and remote controllers, and it
 * keeps the counter currentRadioId between calls. The remaining methods map devices back to XML,
 * find a free wireless output line and classify devices by their runtime type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.WirelessDevices.Detectors;
using Application.Core.Domain.WirelessDevices.Keypads;
using Application.Core.Domain.WirelessDevices.MagneticContacts;
using Application.Core.Domain.WirelessDevices.MotionDetectors;
using Application.Core.Domain.WirelessDevices.RemoteControllers;
using Application.Core.Domain.WirelessDevices.RemoteControllers.Models;
using Application.Core.Domain.WirelessDevices.Sirens;
using Application.Core.Domain.WirelessDevices.SmartTags;
using Application.Core.Resources;
using Application.Core.Utils;
using NLog;

namespace Application.Core.Services
{
    /// <summary>Сервис для работы с беспроводными устройствами</summary>
    public class WirelessDeviceService : IWirelessDeviceService
    {
        /// <summary>
        /// Starting point for auto-assigned radio ids; currentRadioId is set to this value in the
        /// constructor and is only ever incremented afterwards.
        /// </summary>
        private const ushort MinRadioIdValue = 20;
        private const ushort MaxRadioIdValue = 255;

        /// <summary>
        /// Source of ObservableDevice, which GetOutputFirstEmptyLineNumber and IsCorrectRadioId
        /// read to see which output lines and radio ids are already taken.
        /// </summary>
        private readonly IDataContext _context;

        /// <summary>
        /// Текущий idRf
        /// </summary>
        private ushort currentRadioId;

        /// <summary>Получает список всех поддерживаемых типов беспроводных устройств</summary>
        /// <value>Девайсы</value>
        private readonly ICollection<Type> WirelessDeviceTypes;

        private readonly Logger _logger;

        /// <summary>Инициализирует новый экземпляр класса <see cref="WirelessDeviceService" /></summary>
        public WirelessDeviceService(IDataContext context)
        {
            _context = context;
            
            // The counter lives as long as this service instance. GetNextRadioId does not advance
            // past the id it returns, so a second call returns the same id unless a device using
            // it has appeared in the context.
            currentRadioId = MinRadioIdValue;
            WirelessDeviceTypes = new List<Type>();
            // Only the assembly that declares WirelessDeviceAttribute is scanned. With inherit set
            // to true, the attribute on a base class also counts where the attribute permits
            // inheritance. The list order follows GetTypes and decides which type wins in
            // GetDeviceInstance.
            foreach (Type type in Assembly.GetAssembly(typeof(WirelessDeviceAttribute)).GetTypes())
            {
                // The marked types are later created with Activator.CreateInstance, so each needs
                // a public parameterless constructor.
                if (type.GetCustomAttributes(typeof(WirelessDeviceAttribute), true).Length > 0)
                    WirelessDeviceTypes.Add(type);
            }

            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Получить экземпляр беспроводного устройства
        /// </summary>
        /// <param name="serialNumber">серийный номер устройства</param>
        /// <param name="radioId">id устройства</param>
        /// <param name="attitionalOption">доп. опция (например, для брелоков - поставить, снять с охраны)</param>
        /// <returns>экземпляр беспроводного устойства</returns>
        public WirelessDevice GetDeviceInstance(uint serialNumber, ushort? radioId, ushort attitionalOption)
        {
            // A fresh instance of every candidate type is built just to read its serial range. The
            // first type whose range matches is returned, so overlapping ranges resolve by the
            // order of WirelessDeviceTypes.
            foreach (var wirelessDeviceType in WirelessDeviceTypes)
            {
                var outputObj = (WirelessDevice)Activator.CreateInstance(wirelessDeviceType);

                var minItemSerial = outputObj.SerialNumberMin;
                var maxItemSerial = outputObj.SerialNumberMax;

                // Both bounds are inclusive.
                if (serialNumber >= minItemSerial && serialNumber <= maxItemSerial)
                {
                    // A null radioId triggers the free-id search, and wired types get 0 from it.
                    // The converters pass 0, which skips the search and leaves Sync at 0.
                    outputObj.KeeloqCounter.Sync = radioId ?? GetNextRadioId(outputObj);
                    // The extra option, for example the arm or disarm choice for key fobs, is
                    // stored in the Resync half of the counter.
                    outputObj.KeeloqCounter.Resync = attitionalOption;
                    outputObj.SerialNumber = serialNumber;

                    return outputObj;
                }
            }
            // Null means no registered type covers this serial; callers log it or treat the serial
            // as unknown.
            return null;
        }

        /// <summary>
        /// Попробовать получить устройство
        /// </summary>
        /// <param name="serialNumberString">строковое представление серийника</param>
        /// <param name="serial">число - серийник</param>
        /// <param name="serialLength">длинна его в исходной строке(не включая ведущие нули)</param>
        /// <returns>найденное устройство /null</returns>
        public WirelessDevice TryGetDevice(string serialNumberString, out uint serial, out int serialLength)
        {
            WirelessDevice device = null;
            // 9 is what the caller receives when neither interpretation finds a device.
            serialLength = 9;
            serial = 0;
            // Strings of zero or one character return null without any parsing.
            if (serialNumberString.Length > 1)
            {
                // сначала пробуем его как 7-значный, далее будем пробовать, как 9-значный
                if (serialNumberString.Length <= 7)
                {
                    // The text is right-padded with zeros to 7 digits and read as hex, so "12AB"
                    // becomes 0x12AB000 = 19574784. Text that is not valid hex fails TryParse,
                    // leaves serial at 0 and skips the lookup.
                    uint.TryParse(
                        serialNumberString + new string('0', 7 - serialNumberString.Length),
                        NumberStyles.HexNumber,
                        CultureInfo.InvariantCulture,
                        out serial);
                    // если в серийнике больше 7 символов - то уже бессмысленно такой серийник в hex конвертить в десятеричное число
                    if (serial > 0)
                    {
                        device = GetDeviceInstance(serial, null, 0);
                        if (device != null)
                            serialLength = 7;
                    }
                }

                // The decimal attempt runs when the hex reading found no device, or when the
                // string is 8 or 9 characters long and so was never tried as hex.
                if (device == null && serialNumberString.Length <= 9)
                {
                    serial = 0;
                    // The text is padded to 9 decimal digits, so "1234" becomes 123400000. Nine
                    // digits always fit in a uint, and hex letters make the parse fail, which
                    // leaves serial at 0.
                    uint.TryParse(
                        serialNumberString + new string('0', 9 - serialNumberString.Length),
                        NumberStyles.Integer,
                        CultureInfo.InvariantCulture,
                        out serial);
                    // если в серийнике больше 9 символов - то уже бессмысленно такой серийник в десятеричных конвертить
                    if (serial > 0)
                    {
                        device = GetDeviceInstance(serial, null, 0);
                        if (device != null)
                            serialLength = 9;
                    }
                }
            }
            // serial keeps the last parsed value even when device is null.
            return device;
        }

        /// <inheritdoc />
        public ICollection<WirelessDevice> ConvertToWirelessDevices(ICollection<XmlWirelessDeviceBase> xmlWirelessDevices)
        {
            var ret = new List<WirelessDevice>();
            foreach (var xmlWirelessDevice in xmlWirelessDevices)
            {
                // Passing radioId 0 skips the radio id search, because Sync is replaced from the
                // XML counter a few lines below.
                var wirelessDevice = GetDeviceInstance(xmlWirelessDevice.SerialNumber, 0, 0);
                if (wirelessDevice != null)
                {
                    wirelessDevice.SerialNumber = xmlWirelessDevice.SerialNumber;
                    wirelessDevice.Number = xmlWirelessDevice.LineNumber;
                    // SyncCounter packs two 16-bit values: the high half goes to Resync and the
                    // low half to Sync. For example, 0x00030014 gives Resync 3 and Sync 20.
                    wirelessDevice.KeeloqCounter = new KeeloqCounter
                    {
                        Resync = (ushort)((xmlWirelessDevice.SyncCounter & 0xFFFF0000) >> 16),
                        Sync = (ushort)(xmlWirelessDevice.SyncCounter & 0x0000FFFF),
                    };

                    // Feature flags are copied only when the created device implements the
                    // matching interface. For the detector flags the record is read as
                    // XmlWirelessDevice868, and for extra buttons it is read as XmlRc30Device.
                    if (wirelessDevice is IDetectorWithLED)
                        ((IDetectorWithLED)wirelessDevice).SignalAlarmWithLED = (xmlWirelessDevice as XmlWirelessDevice868).SignalAlarmWithLED;
                    if (wirelessDevice is IDetectorWithFrequentAlarms)
                        ((IDetectorWithFrequentAlarms)wirelessDevice).VeryFrequentAlarms = (xmlWirelessDevice as XmlWirelessDevice868).VeryFrequentAlarms;                    
                    if (wirelessDevice is IDetectorWithExternalWired)
                        ((IDetectorWithExternalWired)wirelessDevice).ExternalWiredDetector = (xmlWirelessDevice as XmlWirelessDevice868).ExternalWiredDetector;
                    if (wirelessDevice is IRemoteWithExtraButtons)
                        ((IRemoteWithExtraButtons)wirelessDevice).ExtraButtonsFunctions = (xmlWirelessDevice as XmlRc30Device).ExtraButtonsFunctions;

                    ret.Add(wirelessDevice);
                }
            }
            return ret;
        }

        /// <inheritdoc />
        public ICollection<WirelessDevice> ConvertToWirelessDevices(string wirelessDevicesAnswerCmd)
        {
            var wirelessDevices = new List<WirelessDevice>();
            // The expected form is a prefix, a colon, then comma-separated
            // "number:serial[:resync]" descriptors with trailing semicolons. If there is no colon,
            // or the colon is the first character, the result is an empty list.
            var commandDivider = wirelessDevicesAnswerCmd.IndexOf(":", StringComparison.Ordinal);
            if (commandDivider > 0)
            {
                // получаем список подключенных устройств (он же ответ на запрос о беспроводных устройствах)
                string wlDevices = wirelessDevicesAnswerCmd.Substring(commandDivider + 1).TrimEnd(';');
                // "EEMPTY" in the payload means there are no devices to parse.
                if (wlDevices != "EEMPTY")
                {
                    foreach (var wirelessDeviceDescriptor in wlDevices.Split(','))
                    {
                        string warning = null;
                        var singleDeviceDescriptor = wirelessDeviceDescriptor.Split(':');

                        int argCount = singleDeviceDescriptor.Count();
                        if (argCount < 2)
                        {
                            warning = "too little arguments";
                        }
                        else
                        {
                            // Functions.StringToWirelessDeviceSerialNumber returns 0 for a serial
                            // it rejects, and that case is reported as unknown.
                            uint serialNumber = Functions.StringToWirelessDeviceSerialNumber(singleDeviceDescriptor[1]);
                            if (serialNumber == 0)
                            {
                                warning = "unknown serial";
                            }
                            else
                            {
                                var device = GetDeviceInstance(serialNumber, 0, 0);
                                if (device == null)
                                {
                                    warning = "unknown device";
                                }
                                else
                                {
                                    device.SerialNumber = serialNumber;
                                    uint number = 0;
                                    // A line number that fails to parse is stored as 0.
                                    uint.TryParse(singleDeviceDescriptor[0], out number);
                                    device.Number = number;

                                    // The optional third field fills Resync, with 0 if it fails to
                                    // parse. Sync stays 0, as set by GetDeviceInstance.
                                    if (argCount > 2)
                                    {
                                        ushort keeloqResyncCounter = 0;
                                        ushort.TryParse(singleDeviceDescriptor[2], out keeloqResyncCounter);
                                        device.KeeloqCounter.Resync = keeloqResyncCounter;
                                    }
                                    wirelessDevices.Add(device);
                                }
                            }
                        }
                        // A bad descriptor is logged and skipped, and parsing continues with the
                        // next one instead of throwing.
                        if (warning != null)
                        {
                            _logger.Warn($"ConvertToWirelessDevices: \"{wirelessDeviceDescriptor}\" : {warning}");
                        }
                    }
                }
            }
            return wirelessDevices;
        }

        /// <inheritdoc />
        public ICollection<XmlWirelessDeviceBase> ConvertToXmlWirelessDevices(ICollection<WirelessDevice> wirelessDevices)
        {
            // A null collection gives an empty list, and null entries are dropped before
            // GetXmlWirelessDevice is called.
            if (wirelessDevices == null)
            {
                return new List<XmlWirelessDeviceBase>();
            }

            return (from e in wirelessDevices where e != null select e.GetXmlWirelessDevice()).ToList();
        }

        /// <inheritdoc />
        public ushort GetOutputFirstEmptyLineNumber()
        {
            // The candidates are 0 up to Counts.WirelessOutputs minus 1, with ids already used by
            // wireless outputs removed. For example, with a count of 4 and used ids {0,1,3}, the
            // result is 2.
            var numbersList = Enumerable.Range(0, _context.ObservableDevice.Counts.WirelessOutputs).Except(
                from e in _context.ObservableDevice.WirelessOutputs select (int)e.Id);
            if (numbersList.Any())
            {
                return (ushort)numbersList.First();
            }
            else
            {
                // Thrown when every line in the range is occupied, or when the count is 0.
                throw new System.MissingFieldException(Resource.AllWirelessOutputsAreOccupied);
            }                
        }

        /// <inheritdoc />
        public bool IsInput(WirelessDevice wirelessDevice)
        {
            // Keypads count as inputs here but are left out of IsDetector.
            return wirelessDevice is Detector || wirelessDevice is Keypad || wirelessDevice is MagneticContact || wirelessDevice is MotionDetector;
        }

        /// <inheritdoc />
        public bool IsOutput(WirelessDevice wirelessDevice)
        {
            return wirelessDevice is Siren;
        }

        /// <inheritdoc />
        public bool IsDetector(WirelessDevice wirelessDevice)
        {
            return wirelessDevice is Detector || wirelessDevice is MagneticContact || wirelessDevice is MotionDetector;
        }

        /// <inheritdoc />
        public bool IsDetectorPircam(WirelessDevice wirelessDevice)
        {
            return wirelessDevice is MotionDetectorPircam;
        }

        /// <inheritdoc />
        public bool IsKeypad(WirelessDevice wirelessDevice)
        {
            return wirelessDevice is Keypad;
        }

        /// <inheritdoc />
        public bool IsRemoteController(WirelessDevice wirelessDevice)
        {
            // The name is fully qualified because the imported namespace
            // Application.Core.Domain.RemoteController shares the simple name RemoteController.
            return wirelessDevice is Domain.WirelessDevices.RemoteControllers.RemoteController;
        }

        /// <inheritdoc />
        public bool IsSmartTag(WirelessDevice wirelessDevice)
        {
            return wirelessDevice is SmartTag;
        }

        /// <summary>
        /// Возвращает следующий номер idRf при условии, что такого idRf не существует
        /// </summary>
        /// <param name="wirelessDevice">устройство</param>
        /// <returns>idRf</returns>
        private ushort GetNextRadioId(WirelessDevice wirelessDevice)
        {
            // если устройство проводное - idRf нет вовсе и не может быть
            if (wirelessDevice.RadioType == RadioType.Wired)
                return 0;

            // The id is raised one step at a time until no input, output or remote controller in
            // the context uses it as its Sync value. For example, if Sync values 20 and 21 are in
            // use, the result is 22.
            while (!IsCorrectRadioId())
            {
                currentRadioId++;
            } //проверяем, вдруг уже есть устройство с таким idRf, тогда увеличиваем ему idRf

            return currentRadioId;
        }

        /// <summary>
        /// Проверка на то, что idRf не занят
        /// </summary>
        /// <returns>true - idRf не занят</returns>
        private bool IsCorrectRadioId()
        {
            // Without an observable device, any id is treated as free, so the current counter
            // value is accepted.
            if (_context.ObservableDevice == null)
                return true;
            bool inputsResult = false;
            if (_context.ObservableDevice.WirelessInputs != null)
                inputsResult = _context.ObservableDevice.WirelessInputs.Count(e => e.WirelessDevice.KeeloqCounter.Sync == currentRadioId) > 0;                
            bool outputsResult = false;
            if (_context.ObservableDevice.WirelessOutputs != null)
                outputsResult = _context.ObservableDevice.WirelessOutputs.Count(e => e.WirelessDevice.KeeloqCounter.Sync == currentRadioId) > 0;
            bool remoteControllersResult = false;
            if (_context.ObservableDevice.RemoteControllers != null)
                remoteControllersResult = _context.ObservableDevice.RemoteControllers.Count(e => e.WirelessDevice.KeeloqCounter.Sync == currentRadioId) > 0;

            // The id is free only when none of the three collections uses it.
            return !(inputsResult || outputsResult || remoteControllersResult);
        }

        /// <inheritdoc />
        public bool WirelessDeviceDetectionSupported(ConnectionType connectionType)
        {
            // Wireless device detection is reported as unsupported only for the network (OSM
            // server) connection. Every other connection type gets true.
            bool wirelessDeviceDetection = true;
            // Only the OsmServer connection type turns detection off.
            if (connectionType == ConnectionType.OsmServer)
            {
                wirelessDeviceDetection = false;
            }
            return wirelessDeviceDetection;
        }
    }
}
