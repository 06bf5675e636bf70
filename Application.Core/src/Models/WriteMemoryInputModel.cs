/*
 * Connection input for writing to a device: which parts to write, a flag to skip re-reading the
 * configuration, and a basic-info callback. WriteConfig and WriteDateTime start true, and the
 * other write flags start false.
 */
using System;
using Application.Core.Domain.Device;

namespace Application.Core.Models
{
    public class WriteMemoryInputModel : ConnectionInputModel
    {
        public IDevice Device { get; set; }
        public bool WriteConfig { get; set; } = true;
        public bool WriteUserRelated { get; set; }
        public bool WriteDevices { get; set; }
        public bool WriteDateTime { get; set; } = true;
        public bool WriteSmartHomeConfiguration { get; set; }
        public bool ConfigurationReReadSkip { get; set; }
        public Action<DeviceBasicInfo> OnDeviceBasicInfoReceived { get; set; }
    }
}
