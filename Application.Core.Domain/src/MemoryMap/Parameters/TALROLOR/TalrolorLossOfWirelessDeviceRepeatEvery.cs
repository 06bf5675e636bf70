/*
 * DwordParam at index 243, well past the other timing slots, seeded from its public static
 * Default.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorLossOfWirelessDeviceRepeatEvery : DwordParam
    {
        public static readonly uint Default = 2160000;

        public TalrolorLossOfWirelessDeviceRepeatEvery() : base(243)
        {
            Value = Default;
        }
    }
}
