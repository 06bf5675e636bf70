/*
 * Str16Param subclass passing 0 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCellularNetworkNetworkParametersDns1: Str16Param
    {
        public TransmitterCellularNetworkNetworkParametersDns1()
            : base(0)
        { }
    }
}
