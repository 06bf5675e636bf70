/*
 * DwordParam at index 172, between the attempt counts at 170 and 171 and the primary interval at
 * 173, seeded from its static Default.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetTestPeriod : DwordParam
    {
        public static readonly uint Default = 6000;

        public TalrolorEthernetTestPeriod() : base(172)
        {
            Value = Default;
        }
    }
}
