/*
 * Dword parameter passing 72 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetPrimaryServerNumberOfConnectionAttempts : DwordParam
    {
        public TransmitterEthernetPrimaryServerNumberOfConnectionAttempts()
            : base(72)
        {}
    }
}
