/*
 * Str32Param subclass passing 3 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCellularNetworkPrimaryServerAddress : Str32Param
    {
        public TransmitterCellularNetworkPrimaryServerAddress()
            : base(3)
        {
        }
    }
}
