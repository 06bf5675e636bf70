/*
 * DwordParam at index 178, just after the Ethernet backup disconnect time at 177, seeded from its
 * public static Default.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorTestInactiveSimCard : DwordParam
    {
        public static readonly uint Default = 4320000;
        
        public TalrolorTestInactiveSimCard() : base (178)
        {
            Value = Default;
        }
    }
}
