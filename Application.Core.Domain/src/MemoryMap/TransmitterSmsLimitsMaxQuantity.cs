/*
 * Dword parameter with base argument 8 that publishes a mutable static Default of 10 without
 * assigning it to Value.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsLimitsMaxQuantity : DwordParam
    {
        public static uint Default = 10;
        public TransmitterSmsLimitsMaxQuantity()
            : base(8)
        {
        }
    }
}
