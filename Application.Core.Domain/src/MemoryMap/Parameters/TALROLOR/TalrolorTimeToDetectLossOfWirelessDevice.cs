/*
 * DwordParam at index 151 that sets no start value, unlike the repeat setting at 243.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorTimeToDetectLossOfWirelessDevice : DwordParam
    {
        public TalrolorTimeToDetectLossOfWirelessDevice() : base(151) { }
    }
}
