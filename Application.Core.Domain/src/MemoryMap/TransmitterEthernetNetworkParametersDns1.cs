/*
 * Str16Param subclass passing 13 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetNetworkParametersDns1 : Str16Param
    {
        public TransmitterEthernetNetworkParametersDns1()
            : base(13)
        { }
    }

}
