/*
 * DwordParam at index 266; unlike the Ethernet test period, it sets no start value.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiTestPeriod : DwordParam
    {
        public TalrolorWiFiTestPeriod() : base(266) { }
    }
}
