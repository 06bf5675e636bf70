/*
 * Pins a Str16Param to index 32, first of the Ethernet run 32 to 36, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetNetworkParametersDns1 : Str16Param
    {
        public TalrolorEthernetNetworkParametersDns1() : base(32)
        {
            Value = string.Empty;
        }
    }
}
