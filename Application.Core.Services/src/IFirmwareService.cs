namespace Application.Core.Services
{
    /// <summary>
    /// Reads names and versions from firmware images and converts firmware version numbers between
    /// string and uint forms.
    /// </summary>
    public interface IFirmwareService
    {
        string GetFirmwareName(byte[] firmwareData);
        string GetFirmwareVersion(byte[] firmwareData);
        /// <summary>
        /// Converts a numeric firmware id to its string form.
        /// </summary>
        string GetFirmware(uint iFirmware);
        string ParseVersionNumber(string firmwareVersion);
        bool IsProduction(uint firmwareNumber);
        /// <summary>
        /// Pair with ToString and IsValidNumber; check a string with IsValidNumber before calling
        /// ToUint.
        /// </summary>
        uint ToUint(string firmwareVersion);
        bool IsValidNumber(string firmwareVersion);
        string ToString(uint firmwareUint);

        /// <summary>
        /// Checks if device firmware is lesser or equal to minimumRequiredFirmware.
        /// Without format changes.
        /// </summary>
        /// <param name="deviceFirmware"></param>
        /// <param name="minimumRequiredFirmwareStr"></param>
        /// <returns></returns>
        bool NotCompatible(string deviceFirmware, string minimumRequiredFirmwareStr);
    }
}
