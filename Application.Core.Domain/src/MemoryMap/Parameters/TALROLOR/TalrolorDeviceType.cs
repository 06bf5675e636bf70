/*
 * Wraps the WordParam at index 1 as a DeviceType, starting at None.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using System;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorDeviceType : WordParam
    {
        public DeviceType Type
        {
            // A raw value at or past the count of DeviceType names reads as None; smaller values
            // cast directly.
            get => Value < Enum.GetNames(typeof(DeviceType)).Length ? (DeviceType)Value : DeviceType.None;
            set => Value = (ushort)value;
        }

        public TalrolorDeviceType() : base(1)
        {
            Type = DeviceType.None;
        }
    }
}
