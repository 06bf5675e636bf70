/*
 * Reads the firmware name and version text stored at fixed byte offsets in a firmware image. It
 * also converts versions between dotted strings and a packed uint: bits 16–23 hold the first
 * number, bits 8–15 the second, and the low byte the third. In the low byte, the 0x80 bit marks a
 * production release ("1.2.5") and a clear bit marks a release candidate ("1.2RC5"). ToUint and
 * ToString undo each other for well-formed strings. IsValidNumber and NotCompatible rely on that
 * round trip and on numeric ordering of the packed value.
 */
using System;
using System.IO;
using System.Linq;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;

namespace Application.Core.Services {
    public class FirmwareService : IFirmwareService {
        private const int FirmwareNameIndex = 32;
        private const int FirmwareVersionIndex = 288;

        /// <summary>
        /// Reads firmware name from passed firmware data. 
        /// </summary>
        /// <param name="firmwareData">Firmware content</param>
        /// <returns>Firmware name (readable string)</returns>
        public string GetFirmwareName(byte[] firmwareData) {
            // Data of 32 bytes or fewer has nothing after the name offset, so an empty name is
            // returned.
            if (firmwareData.Length <= FirmwareNameIndex)
                return string.Empty;

            string firmwareName = string.Empty;
            using (var stream = new MemoryStream(firmwareData.Skip(FirmwareNameIndex).ToArray()))
            using (var br = new BinaryReaderString(stream)) {
                firmwareName = br.ReadString();
            }

            firmwareName = ConvertFirmwareName(firmwareName);
            return firmwareName;
        }

        /// <summary>
        /// Converts firmware name to american notation
        /// </summary>
        private string ConvertFirmwareName(string firmwareName) {
            // Expects "device_group", e.g. "ABC_XY" becomes "ABC (XY)"; a name without an
            // underscore is returned as it is.
            var indexOfUnderscore = firmwareName.IndexOf("_");
            if (indexOfUnderscore < 0) return firmwareName;
            var deviceName = firmwareName.Substring(0, indexOfUnderscore);
            var deviceGroup = firmwareName.Substring(indexOfUnderscore + 1, firmwareName.Length - indexOfUnderscore - 1);

            return deviceName + " (" + deviceGroup + ")";
        }

        /// <summary>
        /// Reads version number from passed firmware data. 
        /// </summary>
        /// <param name="firmwareData">Firmware content</param>
        /// <returns>Firmware (more precisely content) version number (readable string)</returns>
        public string GetFirmwareVersion(byte[] firmwareData) {
            var info = string.Empty;
            // The version is taken from text of the form "v":"…", up to the next double quote.
            const string startMarker = "\"v\":\"";
            const string endMarker = "\"";
            const string validCharacters = "0123456789.RC";

            if (firmwareData.Length <= FirmwareVersionIndex)
                return info;

            using (var stream = new MemoryStream(firmwareData.Skip(FirmwareVersionIndex).ToArray()))
            using (var br = new BinaryReaderString(stream)) {
                info = br.ReadString();
            }

            var start = info.IndexOf(startMarker);
            // If the start marker is missing, the whole text read from offset 288 is returned
            // unfiltered.
            if (start < 0) return info;

            start += startMarker.Length;
            var end = info.IndexOf(endMarker, start);

            // A missing closing quote also returns the unfiltered text.
            if (end <= -1) return info;

            info = info.Substring(start, end - start);

            var temp = info;
            info = "";

            // Drops every character outside digits, '.', 'R' and 'C'. Example: the quoted text
            // 1.2.3RC4x becomes "1.2.3RC4".
            for (var i = 0; i < temp.Length; i++) {
                if (validCharacters.IndexOf(temp[i]) > -1)
                    info += temp[i].ToString();
            }

            return info;
        }

        public string GetFirmware(uint iFirmware) {
            // Prints the three bytes raw, without decoding the production bit. Example: 0x010285
            // gives "1.2.133".
            return ((iFirmware & 0x00FF0000) >> 16).ToString() + "." + ((iFirmware & 0x0000FF00) >> 8).ToString() + "." + (iFirmware & 0x000000FF).ToString();
        }

        public string ParseVersionNumber(string firmwareVersion) {
            var tmp = firmwareVersion.Split('.');

            if (tmp.Length < 3) throw new ArgumentException("Wrong firmware version");

            int vVersionNumber = int.Parse(tmp[2]);
            // Example: "1.2.133" has 133 >= 128, so it gives "1.2.5". "1.2.4" gives "1.2RC4". A
            // non-numeric third part makes int.Parse throw.
            return tmp[0] + "." + tmp[1] + (vVersionNumber >= 128 ? "." + (vVersionNumber - 128).ToString() : "RC" + vVersionNumber.ToString());
        }

        /// <summary>
        /// sprawdza czy najbardziej znaczący bit mniej znaczącego bajtu jest ustawiony
        /// </summary>
        /// <param name="firmwareNumber"></param>
        /// <returns></returns>
        public bool IsProduction(uint firmwareNumber) {
            // True exactly when the low byte is 128 or more, which is what ToUint produces for a
            // dotted third number.
            return (firmwareNumber & 0x000080) == 0x000080;
        }

        public uint ToUint(string firmwareVersion) {
            uint iFirmware = 0;
            var firmwareNumber = firmwareVersion.Split('.');

            try {
                bool bRcNotDotted = false;
                // Handles the RC form. Example: "1.2RC4" splits on '.' into "1" and "2RC4".
                // Splitting "2RC4" on 'R' gives "2" and "C4", so the parts are rebuilt as "1",
                // "2", "4" and flagged as RC.
                if (firmwareNumber.Length == 2) {
                    var firmware = firmwareNumber[1].Split('R');
                    if ((firmware.Length == 2) && (firmware[1].StartsWith("C"))) {
                        firmwareNumber = new string[3];
                        firmwareNumber[0] = firmwareVersion.Split('.')[0];
                        firmwareNumber[1] = firmware[0];
                        firmwareNumber[2] = firmware[1].Substring(1);
                        bRcNotDotted = true;
                    }
                }

                if (firmwareNumber.Length == 3) {
                    // A part that fails to parse stays 0 without error. Values above 255 are cut
                    // to their low byte by the masks below.
                    ushort.TryParse(firmwareNumber[0], out var nMajorVersion);
                    ushort.TryParse(firmwareNumber[1], out var nMinorVersion);
                    ushort.TryParse(firmwareNumber[2], out var nVersion);

                    // A dotted third number marks production. Example: "1.2.5" gives build 133 and
                    // packs to 0x010285, while "1.2RC4" keeps 4 and packs to 0x010204.
                    if (!bRcNotDotted) nVersion += 128;

                    iFirmware = ((uint)(nMajorVersion & 0xFF) << 16) + ((uint)(nMinorVersion & 0xFF) << 8) + (uint)(nVersion & 0xFF);
                }
            }
            catch (Exception) { }


            // Strings that match neither the two-part RC shape nor the three-part dotted shape
            // give 0.
            return iFirmware;
        }

        public bool IsValidNumber(string firmwareVersion) {
            var uFirmware = ToUint(firmwareVersion);

            // Valid only when packing and unpacking reproduce the exact input and the first number
            // is nonzero. Example: "01.2.5" unpacks as "1.2.5", and "1.2.300" unpacks as "1.2.44",
            // so both are rejected.
            return (firmwareVersion == ToString(uFirmware) && (uFirmware & 0x00FF0000) != 0);
        }

        public string ToString(uint firmwareUint) {
            // Example: 0x010285 has low byte 0x85 with the 0x80 bit set, so it prints "1.2.5".
            // 0x010204 prints "1.2RC4".
            uint iMajorAndMinorVersion = (firmwareUint >> 16) & 0xFF;
            uint iMajorVersion = (firmwareUint >> 8) & 0xFF;
            string separator = "RC";
            uint iMinorVersion = (firmwareUint) & 0xFF;

            if ((iMinorVersion & 0x80) > 0) {
                separator = ".";
                iMinorVersion -= 128;
            }

            return iMajorAndMinorVersion.ToString() + "." + iMajorVersion.ToString() + separator + iMinorVersion.ToString();
        }

        /// <summary>
        /// Returns true only when the device firmware is a nonzero production build that packs
        /// lower than the minimum. RC builds and firmware that packs to 0 are never reported as
        /// incompatible. Example: "1.2.5" (0x010285) against "1.3.0" (0x010380) returns true.
        /// </summary>
        public bool NotCompatible(string deviceFirmware, string minimumRequiredFirmwareStr) {
            bool bReturn = true;
            uint iFirmware = 0;

            // A dotted string goes through ToUint; any other string is passed to
            // Converters.HexToUInt.
            if (deviceFirmware.IndexOf('.') > -1)
                iFirmware = ToUint(deviceFirmware);
            else
                iFirmware = Converters.HexToUInt(deviceFirmware);

            if (IsProduction(iFirmware) && (iFirmware > 0)) {
                uint minimumRequiredFirmware = ToUint(minimumRequiredFirmwareStr);
                if (iFirmware < minimumRequiredFirmware) bReturn = false;
            }

            return !bReturn;
        }

    }
}
