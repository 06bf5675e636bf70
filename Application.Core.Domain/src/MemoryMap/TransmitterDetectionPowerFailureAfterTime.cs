/*
 * Dword parameter passing 7 to its base constructor and starting Value at 60000.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterDetectionPowerFailureAfterTime : DwordParam
    {
        public TransmitterDetectionPowerFailureAfterTime()
            : base(7)
        {
            Value = 60000;
        }
    }
}
