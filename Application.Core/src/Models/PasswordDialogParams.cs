/*
 * Parameters passed to a password dialog.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Models
{
    public class PasswordDialogParams
    {
        public string SerialNumber { get; set; }
        public OsmDeviceType DeviceType { get; set; }
        public PasswordDialogType DialogType { get; set; }
        public bool IsFirstTry { get; set; }
        public string DeviceCode { get; set; }
        public string Password { get; set; }
        public string MonitorDeviceCode { get; set; }

        /// <summary>
        /// Defaults to the ServiceCode dialog on its first try, with an empty code and password and
        /// SerialNumber "0". MonitorDeviceCode stays null, and DeviceType keeps its enum default.
        /// </summary>
        public PasswordDialogParams()
        {
            DialogType = PasswordDialogType.ServiceCode;
            IsFirstTry = true;
            DeviceCode = string.Empty;
            Password = string.Empty;
            SerialNumber = "0";
        }
    }
}
