/*
 * Decodes a device-supplied byte block into four text fields and keeps the device type both as an
 * enum and as its name. Deserialize resets every field through Init, skips a 4-byte prefix, then
 * assigns the NUL-terminated ASCII strings in order: config version, device type name, serial and
 * firmware. The DeviceTypeName and DeviceType setters each update the other's backing field, so
 * the two always agree.
 */
using Application.Core.Domain.Device;
using System;
using System.Text;

namespace Application.Core.Domain.Emi
{
    public class EmiAdditionalData
    {
        public string ConfigVersion { get; set; }
        private string _deviceTypeName;
        /// <summary>
        /// Setting parses the text case-insensitively into DeviceType. Text that fails to parse,
        /// whether empty, null or unknown, leaves None, and TPTv2 is stored as ActiveTrack2. The
        /// stored name is the enum's own spelling, so setting "tptv2" reads back as "ActiveTrack2".
        /// </summary>
        public string DeviceTypeName
        {
            get => _deviceTypeName;
            set
            {
                // Reset first so that a failed parse ends at None rather than at the previous
                // type.
                _deviceType = DeviceType.None;
                try
                {
                    DeviceType deviceType = (DeviceType)Enum
                        .Parse(typeof(DeviceType), value, true);
                    if (deviceType == DeviceType.TPTv2)
                    {
                        deviceType = DeviceType.ActiveTrack2;
                    }
                    _deviceType = deviceType;
                }
                catch (Exception) { }
                _deviceTypeName = _deviceType.ToString();
            }
        }

        private DeviceType _deviceType;
        public DeviceType DeviceType
        {
            get => _deviceType;
            set
            {
                _deviceType = value;
                _deviceTypeName = value.ToString();
            }
        }
        public string DeviceSerial { get; set; }
        public string FirmwareVersion { get; set; }

        public EmiAdditionalData()
        {
            Init();
        }

        public EmiAdditionalData(byte[] data)
        {
            Deserialize(data);
        }

        private void Init()
        {
            ConfigVersion = "";
            // This goes through the setter, so after Init the name reads "None", not "".
            DeviceTypeName = "";
            DeviceSerial = "";
            FirmwareVersion = "";
        }

        public void Deserialize(byte[] data)
        {
            Init();

            if (data == null)
            {
                return;
            }

            string currentString = "";
            int i;
            int strings = 0;

            // Skip the first 4 bytes
            for (i = 4; i < data.Length; i++)
            {
                // A zero byte ends the current string, and text after the fourth terminator is
                // ignored. A string still unterminated at the end of the array is dropped, which
                // leaves that field at its Init value. Example: the prefix then "1\0A\0" sets
                // ConfigVersion to "1" and DeviceTypeName from "A", while serial and firmware stay
                // "".
                if (data[i] == 0)
                {
                    if (strings == 0)
                    {
                        ConfigVersion = currentString;
                    }
                    else if (strings == 1)
                    {
                        DeviceTypeName = currentString;
                    }
                    else if (strings == 2)
                    {
                        DeviceSerial = currentString;
                    }
                    else if (strings == 3)
                    {
                        FirmwareVersion = currentString;
                        break;
                    }
                    currentString = "";
                    strings++;
                }
                else
                {
                    currentString += Encoding.ASCII.GetString(data, i, 1);
                }
            }

        }
    }
}
