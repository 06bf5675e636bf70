/*
 * Str16Param subclass passing 1 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCellularNetworkNetworkParametersDns2: Str16Param
    {
        public TransmitterCellularNetworkNetworkParametersDns2()
            : base(1)
        { }
    }
}
