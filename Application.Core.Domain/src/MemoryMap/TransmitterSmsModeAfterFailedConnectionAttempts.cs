/*
 * Dword parameter passing 6 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsModeAfterFailedConnectionAttempts : DwordParam
    {
        public TransmitterSmsModeAfterFailedConnectionAttempts()
            : base(6)
        {}
    }
}
