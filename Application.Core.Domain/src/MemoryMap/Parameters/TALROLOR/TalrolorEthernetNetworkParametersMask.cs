/*
 * Pins a Str16Param to index 35, between address 34 and gate 36, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetNetworkParametersMask : Str16Param
    {
        public TalrolorEthernetNetworkParametersMask() : base(35)
        {
            Value = string.Empty;
        }
    }
}
