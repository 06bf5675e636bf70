/*
 * Str32Param subclass passing 7 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetPrimaryServerAddress : Str32Param
    {
        public TransmitterEthernetPrimaryServerAddress()
            : base(7)
        {
        }
    }
}
