/*
 * Str16Param subclass passing 16 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetNetworkParametersMask : Str16Param
    {
        public TransmitterEthernetNetworkParametersMask()
            : base(16)
        {
            Value = string.Empty;
        }
    }
}
