/*
 * Dword parameter passing 5 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterServerIntervalBetweenConnectionAttempts : DwordParam
    {
        public TransmitterServerIntervalBetweenConnectionAttempts()
            : base(5)
        { }
    }
}
