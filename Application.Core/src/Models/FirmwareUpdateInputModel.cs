/*
 * Connection input for a firmware update, adding the target device, the firmware bytes and a
 * firmware code string.
 */
using Application.Core.Domain.Device.TalrolorDevice;

namespace Application.Core.Models
{
    public class FirmwareUpdateInputModel : ConnectionInputModel
    {
        public ITalrolorDevice Device { get; set; }
        public byte[] FirmwareData { get; set; }
        public string FirmwareCode { get; set; }
    }
}
