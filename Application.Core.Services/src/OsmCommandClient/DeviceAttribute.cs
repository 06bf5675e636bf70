/*
 * Tracks device attributes that arrive as text. Each DeviceAttribute keeps the raw text, the part
 * after the first colon, and that part parsed as hex. DeviceAttributesSet builds a fixed list of
 * attributes for the given working mode, routes incoming text to the matching entry by DeviceInfo,
 * and answers lookups with empty-string or zero fallbacks. AllHaveValues reports whether every
 * attribute with a default has received text starting with ATTRIBUTE. DeviceWriteParams is a
 * separate plain holder of options for a write.
 */
using Application.Core.Domain.Device;
using Application.Core.Utils;
using System;
using System.Collections.Generic;

namespace Application.Core.Services.OsmCommandClient
{
    public class DeviceAttribute
    {
        public DeviceInfo Name { get; set; }

        public string ValueRaw;
        public string ValueStr;
        public uint Value;
        public string Default;

        public bool IsSet;

        /// <summary>
        /// A call with only a name resolves to this overload, because the other one needs its
        /// optional parameter filled in; both set Default through Initialize.
        /// </summary>
        public DeviceAttribute(DeviceInfo name)
        {
            Initialize(name);
        }

        public DeviceAttribute(DeviceInfo name, string defaultValue = null)
        {
            Initialize(name, defaultValue);
        }

        /// <summary>
        /// This overload parses the whole text rather than the part after a colon. It leaves Name
        /// at its default and Default as null, so HasValue always returns true for such an
        /// attribute.
        /// </summary>
        public DeviceAttribute(string valueRaw)
        {
            ValueRaw = valueRaw; SetValueStr(valueRaw);
        }

        void Initialize(DeviceInfo name, string defaultValue = null)
        {
            Name = name;
            ValueRaw = "";
            ValueStr = "";
            Value = 0;
            Default = defaultValue;
        }

        /// <summary>
        /// Marks the attribute as received even when the text has no colon; in that case only
        /// ValueRaw changes and ValueStr and Value keep their earlier values. For example, "x:0x1A"
        /// gives ValueStr "1A" and Value 26.
        /// </summary>
        public void SetValue(string text)
        {
            IsSet = true;
            ValueRaw = text;
            var pos = text.IndexOf(":");
            if (pos > -1)
            {
                SetValueStr(text.Substring(pos + 1));
            }
        }

        /// <summary>
        /// Only a lowercase "0x" prefix is stripped. Any exception from HexToUInt leaves Value at
        /// 0, so unparseable text reads the same as a real zero.
        /// </summary>
        private void SetValueStr(string str)
        {
            this.ValueStr = str;
            if (ValueStr.StartsWith("0x"))
            {
                ValueStr = ValueStr.Substring(2);
            }
            try
            {
                Value = ValueStr.HexToUInt();
            }
            catch (Exception)
            {
                Value = 0;
            }
        }

        /// <summary>
        /// An attribute without a default always counts as present. An attribute with a default
        /// counts only once its raw text starts with ATTRIBUTE; an empty-string default counts as a
        /// default.
        /// </summary>
        public bool HasValue()
        {
            if (Default == null)
            {
                return true;
            }
            return ValueRaw.StartsWith("ATTRIBUTE");
        }
    }

    /// <summary>
    /// Every mode gets the same common attributes. Read, Write and History each add their own
    /// extras below, and any other mode gets only the common list.
    /// </summary>
    public class DeviceAttributesSet
    {
        public List<DeviceAttribute> attributes;

        public DeviceAttributesSet(OsmClientWorkingMode mode)
        {
            attributes = new List<DeviceAttribute> {
                    new DeviceAttribute(DeviceInfo.major_board),
                    new DeviceAttribute(DeviceInfo.module),
                    new DeviceAttribute(DeviceInfo.FirmwareVersion),
                    new DeviceAttribute(DeviceInfo.ScmdIdSerial),
                    new DeviceAttribute(DeviceInfo.hardware_configuration),
                    new DeviceAttribute(DeviceInfo.software_configuration),
                    new DeviceAttribute(DeviceInfo.ip),
                    new DeviceAttribute(DeviceInfo.port),
                    new DeviceAttribute(DeviceInfo.vendor_specific, ""),
                    new DeviceAttribute(DeviceInfo.sim_provider),
                    // The identity words OsmConnectionService reads to know the device.
                    new DeviceAttribute(DeviceInfo.ScmdIdProdId),
                    new DeviceAttribute(DeviceInfo.ScmdIdProdVer),
                    new DeviceAttribute(DeviceInfo.ScmdIdSnapSoftModules),
                    new DeviceAttribute(DeviceInfo.ScmdIdFlashSize),
                    new DeviceAttribute(DeviceInfo.ScmdIdBoardVer),
                };
            if (mode == OsmClientWorkingMode.Read)
            {
                attributes.AddRange(new List<DeviceAttribute>{
                        new DeviceAttribute(DeviceInfo.digital_inputs, "0x00"),
                        new DeviceAttribute(DeviceInfo.digital_outputs, "0x00"),
                        new DeviceAttribute(DeviceInfo.analog_inputs, "0x00"),
                        // Read by the users step (table size cap) and by the users decoding.
                        new DeviceAttribute(DeviceInfo.ConfigSize, "0x00"),
                        new DeviceAttribute(DeviceInfo.ScmdIdNvtableVersion, "0x00"),
                    });
            }
            if (mode == OsmClientWorkingMode.Write)
            {
                attributes.Add(new DeviceAttribute(DeviceInfo.timer, "0x00"));
            }
            if (mode == OsmClientWorkingMode.History)
            {
                attributes.AddRange(new List<DeviceAttribute>{
                        new DeviceAttribute(DeviceInfo.rsi_level),
                        new DeviceAttribute(DeviceInfo.current_date_time),
                        new DeviceAttribute(DeviceInfo.server_status),
                        new DeviceAttribute(DeviceInfo.connection_time),
                        new DeviceAttribute(DeviceInfo.first_event),
                        new DeviceAttribute(DeviceInfo.Reserv18, "0"),
                    });
            }
        }

        /// <summary>
        /// Returns the first attribute with this name, or null when the current mode's list does
        /// not include it.
        /// </summary>
        private DeviceAttribute Get(DeviceInfo deviceInfo)
        {
            DeviceAttribute result = null;
            try
            {
                result = attributes.Find(e => e.Name == deviceInfo);
            }
            catch (Exception)
            {
            }
            return result;
        }

        public string GetStr(DeviceInfo deviceInfo)
        {
            var attribute = Get(deviceInfo);
            if (attribute == null)
            {
                return "";
            }
            return attribute.ValueStr;
        }

        /// <summary>
        /// A missing attribute returns 0, which cannot be told apart from a parsed value of 0.
        /// </summary>
        public uint Value(DeviceInfo deviceInfo)
        {
            var attribute = Get(deviceInfo);
            if (attribute == null)
            {
                return 0;
            }
            return attribute.Value;
        }

        /// <summary>
        /// Returns false and changes nothing when the attribute is not part of this mode's list.
        /// For example, timer exists only in Write mode.
        /// </summary>
        public bool Set(DeviceInfo deviceInfo, string value)
        {
            var attr = Get(deviceInfo); var result = attr != null;
            if (attr != null)
            {
                attr.SetValue(value);
            }
            return result;
        }

        /// <summary>
        /// Stops at the first attribute failing HasValue, so the result is false until every
        /// defaulted attribute has received its ATTRIBUTE text.
        /// </summary>
        public bool AllHaveValues()
        {
            var result = true;
            foreach (var at in attributes)
            {
                if (!at.HasValue())
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        public int Count
        {
            get
            {
                return attributes.Count;
            }
        }
    }

    /// <summary>
    /// Every member except operation keeps the language default: false for the flags and null for
    /// the strings and the date.
    /// </summary>
    public class DeviceWriteParams
    {
        public ReadWriteOperation operation;
        public string strConnectionName;
        public string strPIN;
        public string strSerialNumberOrPhone;
        public DateTime? dateTimeValue;

        public bool writeDateTime;
        public bool writeUsers;
        public bool writeWirelessDevices;
        public bool writeConfiguration;
        public bool configurationReReadSkip;

        public DeviceWriteParams()
        {
            operation = ReadWriteOperation.None;
        }
    }
}
