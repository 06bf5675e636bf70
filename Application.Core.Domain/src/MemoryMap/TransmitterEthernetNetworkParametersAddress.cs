/*
 * Str16Param subclass passing 15 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetNetworkParametersAddress : Str16Param
    {
        public TransmitterEthernetNetworkParametersAddress()
            : base(15)
        {
            Value = string.Empty;
        }
    }
}
