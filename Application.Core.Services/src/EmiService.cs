/*
 * Reads and writes EMI configuration files. Each file is laid out as an Int32 size, a header, an
 * extra-data section holding users plus XML and optional JSON device configuration, a CRC32, and
 * an AES-256 encrypted memory map. Deserialize walks that layout in order, checks the CRC over the
 * first Size bytes, decrypts the map and only then decodes users, because user decoding needs the
 * device type taken from the decoded map. Serialize builds the same sections from an input model
 * and computes the size and CRC before writing. Both directions rebuild the same additional-data
 * bytes from the header and use them for user encoding and decoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using NLog;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Emi.Json;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.WirelessDevices.RemoteControllers.Models;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Models.Emi;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Application.Core.Services
{
    /// <summary>
    /// Holds only injected services, a logger and two settings, so the read and write paths share
    /// no per-file state between calls.
    /// </summary>
    public class EmiService : IEmiService
    {
        private readonly IMemoryMapService _memoryMapService;
        private readonly IApplicationService _applicationService;
        private readonly ICryptographyService _cryptographyService;
        private readonly ICrcService _crcService;
        private readonly IWirelessDeviceService _wirelessDeviceService;
        private readonly ISmartDeviceService _smartDeviceService;
        private readonly IUserService _userService;
        private readonly Logger _logger;

        /// <summary>
        /// Passed to DeviceFactory.GetBlankDevice when users are decoded; it starts as false in the
        /// constructor.
        /// </summary>
        public bool AllowUnsupportedDevices { get; set; }

        /// <summary>
        /// Flag byte written before the JSON block and compared with the first byte read after the
        /// XML block.
        /// </summary>
        private readonly byte IsJsonConfigurationValue = 1;

        /// <summary>
        /// Version string stamped into every header that Serialize produces.
        /// </summary>
        private readonly string EmiVersion = "20.0.0";

        public EmiService(IMemoryMapService memoryMapService,
            IApplicationService applicationService,
            ICryptographyService cryptographyService,
            IWirelessDeviceService wirelessDeviceService, 
            ISmartDeviceService smartDeviceService,
            IUserService userService,
            ICrcService crcService)
        {
            _memoryMapService = memoryMapService;
            _applicationService = applicationService;
            _cryptographyService = cryptographyService;
            _wirelessDeviceService = wirelessDeviceService;
            _smartDeviceService = smartDeviceService;
            _crcService = crcService;
            _userService = userService;

            _logger = LogManager.GetCurrentClassLogger();
            AllowUnsupportedDevices = false;
        }

        public EmiConfig Deserialize(byte[] emiFile)
        {
            var result = new EmiConfig();
            using (var stream = new MemoryStream(emiFile))
            using (var reader = new BinaryReaderString(stream))
            {
                // The size counts the size field itself, the header and the extra data, but not
                // the CRC or the encrypted map.
                result.Size = reader.ReadInt32();

                result.Header = ReadHeader(reader);

                // The header is serialized again here instead of reusing the raw bytes read from
                // the file. Users only decode correctly if this re-serialization reproduces the
                // bytes that Serialize used when encoding them.
                var additionalData = GetAdditionalData(result.Header);
                result.AdditionalData = new EmiAdditionalData(additionalData);

                // Subtracts the additional-data length and 4 more bytes from the declared size.
                // ReadExtraData treats a result of zero or less as having no extra-data section
                // and returns null.
                var emiConfigExtraDataSize = (result.Size - additionalData.Length - 4);
                result.ExtraData = ReadExtraData(reader, additionalData, emiConfigExtraDataSize);

                result.Crc32 = reader.ReadUInt32();

                // The CRC covers the first Size bytes of the file, which are the size field, the
                // header and the extra data, so the encrypted map after the CRC is not checked. A
                // mismatch aborts with WrongCrcException before any decryption.
                if (!_crcService.CheckCrc32(emiFile.Take(result.Size), result.Crc32))
                {
                    throw new WrongCrcException();
                }

                // Everything after the CRC is taken as the encrypted memory map.
                var data = reader.ReadAllBytes();
                var decryptedResult = _cryptographyService.AES256Decode(data);
                result.MemoryMapPlain = decryptedResult;

                // The device type passed to the memory map comes from the header-derived
                // additional data.
                result.Config = _memoryMapService.Deserialize(decryptedResult, true, result.AdditionalData.DeviceType);

                // Users are decoded last because DeserializeUsers reads Config.DeviceType, which
                // is only set once the map has been deserialized.
                if (result.ExtraData != null)
                {
                    result.ExtraData.Users = DeserializeUsers(result);
                }
            }            

            return result;
        }

        public byte[] Serialize(EmiConfigInputModel inputModel)
        {
            // Every new file gets the fixed EmiVersion in its header, whatever version the input
            // came from.
            var emiConfig = PrepareEmiConfig(inputModel);
            var additionalData = GetAdditionalData(emiConfig.Header);

            var headerBytes = SerializeHeader(emiConfig.Header);
            // The JSON block is written only when HasJsonConfiguration is set, even though
            // PrepareEmiConfig always builds a JsonConfiguration object.
            var extraDataBytes = SerializeExtraData(emiConfig.ExtraData, additionalData, inputModel.HasJsonConfiguration, inputModel.UseBasicUsers);

            var mapBytes = _memoryMapService.Serialize(emiConfig.Config, 0);
            // The map is encrypted on its own and appended after the CRC, so it does not count
            // toward Size.
            var encryptedMap = _cryptographyService.AES256Encode(mapBytes);

            // The 4 accounts for the Int32 size field itself. For example, a 40-byte header and
            // 100 bytes of extra data give a Size of 144.
            emiConfig.Size = headerBytes.Length + extraDataBytes.Length + 4;

            // The CRC input is built here to match exactly what the writer below emits before the
            // CRC: the size field, then the header, then the extra data.
            var dataForCrc = Converters.ToBytes(emiConfig.Size)
                .Concat(headerBytes).Concat(extraDataBytes).ToArray();

            emiConfig.Crc32 = _crcService.GetCrc32(dataForCrc);

            byte[] resultBytes;
            using (var resultBuffer = new MemoryStream())
            using (var resultWriter = new BinaryWriter(resultBuffer))
            {
                resultWriter.Write(emiConfig.Size);
                resultWriter.Write(headerBytes);
                resultWriter.Write(extraDataBytes);
                resultWriter.Write(emiConfig.Crc32);
                resultWriter.Write(encryptedMap);

                resultBytes = resultBuffer.ToArray();
            }

            return resultBytes;
        }

        /// <summary>
        /// Builds the in-memory file model. The device lists from the input become XML
        /// configuration, and the smart-home data becomes JSON configuration.
        /// </summary>
        private EmiConfig PrepareEmiConfig(EmiConfigInputModel inputModel)
        {
            return new EmiConfig
            {
                Config = inputModel.Config,
                Header = new EmiConfigHeader
                {
                    Firmware = inputModel.Firmware,
                    SerialNumber = inputModel.SerialNumber,
                    Type = inputModel.Type,
                    Version = EmiVersion
                },
                ExtraData = new EmiConfigExtraData
                {
                    Users = inputModel.Users,
                    XmlConfiguration = GetXmlConfiguration(inputModel),
                    JsonConfiguration = GetJsonConfiguration(inputModel)
                }
            };
        }

        /// <summary>
        /// Uses the same writer type as GetAdditionalData, so the header bytes written to the file
        /// and the additional-data bytes are produced the same way.
        /// </summary>
        private byte[] SerializeHeader(EmiConfigHeader emiConfigHeader)
        {
            byte[] resultBytes;
            using (var resultBuffer = new MemoryStream())
            using (var resultWriter = new BinaryWriterStringWithZero(resultBuffer))
            {
                emiConfigHeader.Serialize(resultWriter);

                resultBytes = resultBuffer.ToArray();
            }

            return resultBytes;
        }

        /// <summary>
        /// Writes the extra-data section as a length-prefixed encoded user block, a length-prefixed
        /// AES-128 XML block, an optional flag byte with a length-prefixed AES-128 JSON block, and
        /// finally ZeroValue. ReadExtraData reads the section back in this same order.
        /// </summary>
        private byte[] SerializeExtraData(EmiConfigExtraData emiConfigExtraData, byte[] additionalData, bool hasEmiJsonConfiguration, bool useBasicUsers = false)
        {
            byte[] resultBytes;

            // With useBasicUsers set, each user is replaced by UserFactory.GetBasicUser before
            // encoding. Otherwise the collection is written as given.
            var usersToSerialize = useBasicUsers ? emiConfigExtraData.Users.Select(u => UserFactory.GetBasicUser(u)).ToArray() : emiConfigExtraData.Users;
            var usersBytes = SerializeUsers(usersToSerialize);

            // User bytes are encoded with the header-derived additional data, unlike the XML and
            // JSON blocks, which use AES-128 alone.
            var userEncodedBytes = _cryptographyService.EncodeUsers(usersBytes, additionalData);

            var xmlBytes = SerializeXmlConfiguration(emiConfigExtraData.XmlConfiguration);
            var xmlEncodedBytes = _cryptographyService.AES128Encode(xmlBytes);

            using (var dataBuffer = new MemoryStream())
            using (var dataWriter = new BinaryWriter(dataBuffer))
            {
                dataWriter.Write(userEncodedBytes.Length);
                dataWriter.Write(userEncodedBytes);

                dataWriter.Write(xmlEncodedBytes.Length);
                dataWriter.Write(xmlEncodedBytes);

                if (hasEmiJsonConfiguration)
                {
                    var jsonBytes = SerializeJsonConfiguration(emiConfigExtraData.JsonConfiguration);
                    var jsonEncodedBytes = _cryptographyService.AES128Encode(jsonBytes);

                    dataWriter.Write(IsJsonConfigurationValue);
                    dataWriter.Write(jsonEncodedBytes.Length);
                    dataWriter.Write(jsonEncodedBytes);
                }

                dataWriter.Write(emiConfigExtraData.ZeroValue);

                resultBytes = dataBuffer.ToArray();
            }

            return resultBytes;
        }

        /// <summary>
        /// Users are written back to back with no count or separators, so the length prefix written
        /// by SerializeExtraData is the only boundary. A null collection produces an empty block.
        /// </summary>
        private byte[] SerializeUsers(ICollection<User> users)
        {
            if (users == null)
            {
                return new byte[] {};
            }

            byte[] resultBytes;
            using (var resultBuffer = new MemoryStream())
            using (var resultWriter = new BinaryWriterString(resultBuffer, false))
            {
                foreach (var user in users)
                {
                    user.Serialize(resultWriter);
                }

                resultBytes = resultBuffer.ToArray();
            }

            return resultBytes;
        }

        /// <summary>
        /// Device conversion happens only when the input model and both of its device collections
        /// are non-null. Otherwise the configuration carries empty wireless and smart device lists.
        /// </summary>
        private XmlConfiguration GetXmlConfiguration(EmiConfigInputModel inputModel)
        {
            ICollection<XmlWirelessDeviceBase> wirelessDevicesToSerialize = new List<XmlWirelessDeviceBase>();
            ICollection<XmlSmartDeviceBase> smartDevicesToSerialize = new List<XmlSmartDeviceBase>();
            
            if (inputModel != null && inputModel.WirelessDevices != null && inputModel.SmartDevices != null)
            {
                var wirelessDevices = inputModel.WirelessDevices;
                var smartDevices = inputModel.SmartDevices;

                wirelessDevicesToSerialize = _wirelessDeviceService.ConvertToXmlWirelessDevices(wirelessDevices);
                smartDevicesToSerialize = _smartDeviceService.ConvertToXmlSmartDevices(smartDevices);

                // The converters do not carry these detector options, so each one is copied here
                // onto the converted entry whose serial number matches. Only the first match is
                // used, and only when that entry is an XmlWirelessDevice868.
                foreach (var detectorWithLED in wirelessDevices.Where(d => d is IDetectorWithLED))
                {
                    var xmlWirelessData =
                        wirelessDevicesToSerialize.FirstOrDefault(d => d.SerialNumber == detectorWithLED.SerialNumber);
                    if (xmlWirelessData != null)
                    {
                        var xml868 = xmlWirelessData as XmlWirelessDevice868;
                        if (xml868 != null)
                        {
                            xml868.SignalAlarmWithLED = ((IDetectorWithLED) detectorWithLED).SignalAlarmWithLED;
                        }
                    }
                }

                // Same serial-number lookup as above, this time copying the frequent-alarm setting
                // onto 868 entries.
                foreach (var detectorWithFrequentAlarms in wirelessDevices.Where(d => d is IDetectorWithFrequentAlarms))
                {
                    var xmlWirelessData =
                        wirelessDevicesToSerialize.FirstOrDefault(
                            d => d.SerialNumber == detectorWithFrequentAlarms.SerialNumber);
                    if (xmlWirelessData != null)
                    {
                        var xml868 = xmlWirelessData as XmlWirelessDevice868;
                        if (xml868 != null)
                        {
                            xml868.VeryFrequentAlarms = ((IDetectorWithFrequentAlarms) detectorWithFrequentAlarms).VeryFrequentAlarms;
                        }
                    }
                }

                // Same lookup, copying the external wired detector setting.
                foreach (var detectorWithExternalWired in wirelessDevices.Where(d => d is IDetectorWithExternalWired))
                {
                    var xmlWirelessData =
                        wirelessDevicesToSerialize.FirstOrDefault(d => d.SerialNumber == detectorWithExternalWired.SerialNumber);
                    if (xmlWirelessData != null)
                    {
                        var xml868 = xmlWirelessData as XmlWirelessDevice868;
                        if (xml868 != null)
                        {
                            xml868.ExternalWiredDetector = ((IDetectorWithExternalWired) detectorWithExternalWired).ExternalWiredDetector;
                        }
                    }
                }

                // Extra button functions are copied only when the matching converted entry is an
                // XmlRc30Device.
                foreach (var remoteController in wirelessDevices.Where(r => r is IRemoteWithExtraButtons))
                {
                    var xmlRemoteController =
                        wirelessDevicesToSerialize.FirstOrDefault(
                            d => d.SerialNumber == remoteController.SerialNumber);
                    if (xmlRemoteController != null)
                    {
                        if (xmlRemoteController is XmlRc30Device rc30)
                        {
                            rc30.ExtraButtonsFunctions = ((IRemoteWithExtraButtons) remoteController).ExtraButtonsFunctions;
                        }
                    }
                }
            }

            return new XmlConfiguration
            {
                XmlFileVersion = "1.0.0.0",
                Versions = new List<XmlVersion>
                {
                    new XmlVersion {Name = "Versions", Value = "1.0.0.0"},
                    new XmlVersion {Name = "WirelessDevices", Value = "1.0.0.0"},
                    new XmlVersion {Name = "Emi", Value = "1.0.0.0"},
                    new XmlVersion {Name = "Konfigurator", Value = this._applicationService != null ? this._applicationService.GetVerion() : "0.0"},
                },
                WirelessDevices = wirelessDevicesToSerialize.ToList(),
                SmartDevices = smartDevicesToSerialize.ToList()
            };
        }

        /// <summary>
        /// Wraps the input's smart-home configuration with a fixed file version and one version
        /// entry.
        /// </summary>
        private JsonConfiguration GetJsonConfiguration(EmiConfigInputModel inputModel)
        {
            return new JsonConfiguration
            {
                FileVersion = "1.0",
                Versions = new List<JsonVersion>
                {
                    new JsonVersion
                    {
                        Name = "SmartHomeConfiguration",
                        Value = "1.0"
                    }
                },
                SmartHomeConfiguration = inputModel.SmartHomeConfiguration
            };
        }

        private byte[] SerializeXmlConfiguration(XmlConfiguration xmlFileConfiguration)
        {
            byte[] resultBytes;

            var xmlAttributeOverrides = new XmlAttributeOverrides();
            // The serializer needs these overrides to map each device XML class to its element
            // name inside the WirelessDevices and SmartDevices arrays. DeserializeXml builds the
            // same overrides so that element names round-trip.
            xmlAttributeOverrides = GetWirelessDevicesXmlAttributeOverrides(xmlAttributeOverrides);
            xmlAttributeOverrides = GetSmartDevicesXmlAttributeOverriders(xmlAttributeOverrides);

            XmlSerializer serializer = new XmlSerializer(typeof(XmlConfiguration), xmlAttributeOverrides);
            using (MemoryStream resultBuffer = new MemoryStream())
            {
                // Writes the document with a single fixed namespace prefix declaration.
                serializer.Serialize(resultBuffer, xmlFileConfiguration, new XmlSerializerNamespaces(new []{new XmlQualifiedName("VALNOTEC","http://www.valnotec.example")}));
            
                resultBytes = resultBuffer.ToArray();
            }

            return resultBytes;
        }

        private byte[] SerializeJsonConfiguration(JsonConfiguration jsonConfiguration)
        {
            // Enums are written as strings through StringEnumConverter. ReadExtraData reads the
            // JSON back with the same settings.
            var serialized = JsonConvert.SerializeObject(
                jsonConfiguration,
                Newtonsoft.Json.Formatting.Indented,
                new JsonSerializerSettings { TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                    Converters = new List<JsonConverter> {new StringEnumConverter()} });

            return serialized.ToBytes();
        }

        private EmiConfigHeader ReadHeader(BinaryReader reader)
        {
            var result = new EmiConfigHeader();

            result.Deserialize(reader);

            return result;
        }

        /// <summary>
        /// Produces a 4-byte zero written through Write(0), followed by the header serialized with
        /// the same writer SerializeHeader uses. Serialize and Deserialize both call this, so the
        /// user block key material depends only on the header's contents.
        /// </summary>
        private byte[] GetAdditionalData(EmiConfigHeader resultHeader)
        {
            byte[] resultBytes;
            using (var resultBuffer = new MemoryStream())
            using (var resultWriter = new BinaryWriterStringWithZero(resultBuffer))
            {
                resultWriter.Write(0);
                resultHeader.Serialize(resultWriter);
                resultBytes = resultBuffer.ToArray();
            }

            return resultBytes;
        }

        private EmiConfigExtraData ReadExtraData(BinaryReader reader, byte[] additionalData, int emiConfigExtraDataSize)
        {
            // A non-positive size means the file has no extra data, and the caller then leaves
            // ExtraData null and skips user decoding.
            if (emiConfigExtraDataSize <= 0)
            {
                return null;
            }

            var result = new EmiConfigExtraData();

            // The user block is length-prefixed, and its raw bytes are decoded here but only
            // parsed into User objects later, once the device type is known.
            var usersSize = reader.ReadInt32();

            var usersDataEncoded = reader.ReadBytes(usersSize);
            result.UserDataBytes = _cryptographyService.DecodeUsers(usersDataEncoded, additionalData);

            // When the declared extra-data size leaves room for no more than one byte after the
            // encoded users, that byte is consumed and the XML and JSON blocks are treated as
            // absent.
            if (emiConfigExtraDataSize <= usersDataEncoded.Length + 1)
            {
                reader.ReadByte();
                return result;
            }

            result.XmlConfigurationLength = reader.ReadInt32();
            
            var xmlBytesEncoded = reader.ReadBytes(result.XmlConfigurationLength);
            var xmlBytes = _cryptographyService.AES128Decode(xmlBytesEncoded);
            // Any bytes before the first '<' left after AES-128 decoding are dropped, so the XML
            // parser starts at markup.
            xmlBytes = xmlBytes.Skip(xmlBytes.GetFirstOccurance((byte)'<')).ToArray();
            string xmlText = xmlBytes.ToUTF8String();
            result.XmlConfiguration = DeserializeXml(xmlText);

            // A value of 1 means a length-prefixed JSON block follows. Any other value means it
            // does not.
            var jsonConfigurationBool = reader.ReadByte();
            if (jsonConfigurationBool == IsJsonConfigurationValue)
            {
                result.JsonConfigurationLength = reader.ReadInt32();
                var jsonBytesEncoded = reader.ReadBytes(result.JsonConfigurationLength);
                var jsonText = _cryptographyService.AES128Decode(jsonBytesEncoded).ToUTF8String();
                result.JsonConfiguration = JsonConvert.DeserializeObject<JsonConfiguration>(jsonText, 
                    new JsonSerializerSettings {TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple, 
                        Converters = new List<JsonConverter> {new StringEnumConverter()}});
            }

            // A flag of 0 ends the section. Any other flag value is followed by one more trailing
            // byte, which is consumed here, including when no JSON block was read.
            if (jsonConfigurationBool != 0)
            {
                reader.ReadByte();
            }
            return result;
        }

        private XmlConfiguration DeserializeXml(string xmlText)
        {
            // Old element names are rewritten to current ones before parsing, so devices stored
            // under a compatibility name still map to their current XML class.
            xmlText = ProcessWirelessDevicesCompatibilityNames(xmlText);
            XmlConfiguration result;

            var xmlAttributeOverrides = new XmlAttributeOverrides();
            xmlAttributeOverrides = GetWirelessDevicesXmlAttributeOverrides(xmlAttributeOverrides);
            xmlAttributeOverrides = GetSmartDevicesXmlAttributeOverriders(xmlAttributeOverrides);

            var serializer = new XmlSerializer(typeof(XmlConfiguration), xmlAttributeOverrides);
            using (var textReader = new StringReader(xmlText))
            using (var xmlReader = XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                result = (XmlConfiguration) serializer.Deserialize(xmlReader);
            }

            return result;
        }

        /// <summary>
        /// Decoding failures inside the user service are logged, and an empty list is returned
        /// instead of failing the whole file. GetBlankDevice is called outside the try, so an
        /// exception from it still propagates to Deserialize.
        /// </summary>
        private ICollection<User> DeserializeUsers(EmiConfig emiconfig)
        {
            var users = new List<User>();
            var blankDevice = DeviceFactory.GetBlankDevice(emiconfig.Config.DeviceType, AllowUnsupportedDevices);

            try
            {
                var userBytes = emiconfig.ExtraData.UserDataBytes;

                users = _userService.DeserializeUsers(userBytes, blankDevice);
            }
            catch (Exception exc)
            {
                _logger.Error($"Cannot deserialize users from emi file: {exc}");
            }

            return users;
        }

        /// <summary>
        /// Works only on the text between the first &lt;WirelessDevices&gt; and the first
        /// &lt;/WirelessDevices&gt;. For example, with
        /// "&lt;R&gt;&lt;WirelessDevices&gt;&lt;A/&gt;&lt;/WirelessDevices&gt;&lt;/R&gt;" the start
        /// is 3, the end is 24 and the inner length is 24 - 3 - 17 = 4, giving "&lt;A/&gt;".
        /// </summary>
        private string ProcessWirelessDevicesCompatibilityNames(string xmlText)
        {
            var wirelessElementStart = "<WirelessDevices>";
            var wirelessElementEnd = "</WirelessDevices>";
            int wirelessElementStartIndex = xmlText.IndexOf(wirelessElementStart);
            int wirelessElementEndIndex = xmlText.IndexOf(wirelessElementEnd);
            int wirelessLength = (wirelessElementEndIndex - wirelessElementStartIndex) - wirelessElementStart.Length;

            // The start index must be above 0, so a document that begins with <WirelessDevices> is
            // left unchanged. A missing tag or an empty element also leaves the text as is.
            if (wirelessElementStartIndex > 0 && wirelessElementEndIndex > 0 && wirelessLength > 0)
            {
                // Finds every type in the WirelessDevice assembly that carries
                // WirelessDeviceAttribute, including inherited attributes. Each type is then
                // created through its parameterless constructor.
                var wirelessDevices = Assembly.GetAssembly(typeof(WirelessDevice)).GetTypes()
                    .Where(type => type.GetCustomAttributes(typeof(WirelessDeviceAttribute), true).Length > 0).ToList();

                var wirelessElement = xmlText.Substring(wirelessElementStartIndex + wirelessElementStart.Length, wirelessLength);

                foreach (var wirelessDeviceType in wirelessDevices)
                {
                    var wirelessDevice = (WirelessDevice)Activator.CreateInstance(wirelessDeviceType);
                    var compatibilityNames = wirelessDevice.GetXmlWirelessDevice().XmlCompatibilityNames;
                    if (compatibilityNames != null)
                    {
                        var xmlName = wirelessDevice.GetXmlWirelessDevice().XmlName;
                        var xmlStart = "<" + xmlName + ">";
                        var xmlEnd = "</" + xmlName + ">";

                        // Only exact "<name>" and "</name>" tags are rewritten. A tag with
                        // attributes or a self-closing tag under an old name is not matched.
                        foreach (var compatibilityName in compatibilityNames)
                        {
                            var compatibilityStart = "<" + compatibilityName + ">";
                            var compatibilityEnd = "</" + compatibilityName + ">";

                            wirelessElement = wirelessElement.Replace(compatibilityStart, xmlStart);
                            wirelessElement = wirelessElement.Replace(compatibilityEnd, xmlEnd);
                        }
                    }
                }

                // Joins the untouched text before and after the element around the rewritten inner
                // text.
                xmlText = xmlText.Substring(0, wirelessElementStartIndex + wirelessElementStart.Length) + wirelessElement + xmlText.Substring(wirelessElementEndIndex);
            }

            return xmlText;
        }

        /// <summary>
        /// Registers one array item per attributed wireless device type, pairing that device's XML
        /// element name with the runtime type of its XML object, on XmlConfiguration's
        /// WirelessDevices member. The same object is filled in and returned.
        /// </summary>
        private XmlAttributeOverrides GetWirelessDevicesXmlAttributeOverrides(XmlAttributeOverrides xmlAttributeOverrides)
        {
            var wirelessDevices = Assembly.GetAssembly(typeof(WirelessDevice)).GetTypes()
                .Where(type => type.GetCustomAttributes(typeof(WirelessDeviceAttribute), true).Length > 0).ToList();

            var arrayAttribute = new XmlArrayAttribute("WirelessDevices");
            var xmlAttributes = new XmlAttributes { XmlArray = arrayAttribute };

            foreach (var wirelessDeviceType in wirelessDevices)
            {
                // Each device type must have a parameterless constructor and derive from
                // WirelessDevice, or this cast or creation throws.
                var wirelessDevice = (WirelessDevice)Activator.CreateInstance(wirelessDeviceType);

                var wirelessDeviceXmlName = wirelessDevice.GetXmlWirelessDevice().XmlName;
                var wirelessDeviceClass = wirelessDevice.GetXmlWirelessDevice().GetType();

                var xmlItemAttribute = new XmlArrayItemAttribute(wirelessDeviceXmlName, wirelessDeviceClass);
                xmlAttributes.XmlArrayItems.Add(xmlItemAttribute);
            }

            xmlAttributeOverrides.Add(typeof(XmlConfiguration), "WirelessDevices", xmlAttributes);

            return xmlAttributeOverrides;
        }

        /// <summary>
        /// Same scheme as the wireless overrides, applied to SmartDeviceAttribute types and
        /// XmlConfiguration's SmartDevices member.
        /// </summary>
        private XmlAttributeOverrides GetSmartDevicesXmlAttributeOverriders(XmlAttributeOverrides xmlAttributeOverrides)
        {
            var smartDevices = Assembly.GetAssembly(typeof(SmartDevice)).GetTypes()
                .Where(type => type.GetCustomAttributes(typeof(SmartDeviceAttribute), true).Length > 0).ToList();

            var arrayAttribute = new XmlArrayAttribute("SmartDevices");
            var xmlAttributes = new XmlAttributes { XmlArray = arrayAttribute };

            foreach (var smartDeviceType in smartDevices)
            {
                var smartDevice = (SmartDevice)Activator.CreateInstance(smartDeviceType); 

                var smartDeviceXmlName = smartDevice.GetXmlSmartDevice().XmlName;
                var smartDeviceXmlClass = smartDevice.GetXmlSmartDevice().GetType();

                var xmlItemAttribute = new XmlArrayItemAttribute(smartDeviceXmlName, smartDeviceXmlClass);
                xmlAttributes.XmlArrayItems.Add(xmlItemAttribute);
            }

            xmlAttributeOverrides.Add(typeof(XmlConfiguration), "SmartDevices", xmlAttributes);

            return xmlAttributeOverrides;
        }
    }
}
