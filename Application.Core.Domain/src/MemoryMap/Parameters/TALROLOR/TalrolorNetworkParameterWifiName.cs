/*
 * Pins a Str32Param to index 130 and carries WpsMode, a single-space string that this class never
 * assigns to Value.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorNetworkParameterWifiName : Str32Param
    {
        public TalrolorNetworkParameterWifiName() : base(130){}
        public static readonly string WpsMode = " ";
    }
}
