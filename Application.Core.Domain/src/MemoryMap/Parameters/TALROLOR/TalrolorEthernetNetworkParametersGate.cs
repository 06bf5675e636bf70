/*
 * Pins a Str16Param to index 36, last of the Ethernet run 32 to 36, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetNetworkParametersGate : Str16Param
    {
        public TalrolorEthernetNetworkParametersGate() : base(36)
        {
            Value = string.Empty;
        }
    }
}
