/*
 * Dword parameter with base argument 17... 9 that publishes a mutable static Default of 360000
 * without assigning it to Value.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsLimitsCounterReset : DwordParam
    {
        public static uint Default = 360000;
        public TransmitterSmsLimitsCounterReset()
            : base(9)
        {
        }
    }
}
