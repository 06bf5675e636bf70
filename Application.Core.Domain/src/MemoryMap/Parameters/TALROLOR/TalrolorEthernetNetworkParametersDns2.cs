/*
 * Pins a Str16Param to index 33, after the first Ethernet DNS entry at 32, with Value starting
 * empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetNetworkParametersDns2 : Str16Param
    {
        public TalrolorEthernetNetworkParametersDns2() : base(33)
        {
            Value = string.Empty;
        }
    }
}
