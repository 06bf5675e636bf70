/*
 * Str16Param subclass passing 17 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetNetworkParametersGate : Str16Param
    {
        public TransmitterEthernetNetworkParametersGate()
            : base(17)
        {
            Value = string.Empty;
        }
    }
}
