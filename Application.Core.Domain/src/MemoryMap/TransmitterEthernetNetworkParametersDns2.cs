/*
 * Str16Param subclass passing 14 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetNetworkParametersDns2 : Str16Param
    {
        public TransmitterEthernetNetworkParametersDns2()
            : base(14)
        { }
    }
}
