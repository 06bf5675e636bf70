/*
 * Pins a Str16Param to index 47, in the Wi-Fi run 45 to 49, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiNetworkParametersAddress : Str16Param
    {
        public TalrolorWiFiNetworkParametersAddress() : base(47)
        {
            Value = string.Empty;
        }
    }
}
