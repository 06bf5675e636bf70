/*
 * Pins a Str16Param to index 34, inside the Ethernet run 32 to 36, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetNetworkParametersAddress : Str16Param
    {
        public TalrolorEthernetNetworkParametersAddress() : base(34)
        {
            Value = string.Empty;
        }
    }
}
