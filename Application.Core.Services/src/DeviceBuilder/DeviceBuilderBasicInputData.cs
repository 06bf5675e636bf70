/*
 * Holds four service references as plain settable properties so they can be passed around together
 * as one object; it has no logic, no defaults and no null checks.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Factories;
using Application.Core.Utils;

namespace Application.Core.Services.DeviceBuilder
{
    public class DeviceBuilderBasicInputData
    {
        public IMemoryMapService MemoryMapService { get; set; }
        public IBinarySerializeService SerializeService { get; set; }
        public IWirelessDeviceService WirelessDeviceService { get; set; }
        public ISmartDeviceService SmartDeviceService { get; set; }

    }
}
