/*
 * Str8Param subclass passing 2 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCellularNetworkPrimaryServerPortNumber : Str8Param
    {
        public TransmitterCellularNetworkPrimaryServerPortNumber()
            : base(2)
        {
        }
    }
}
