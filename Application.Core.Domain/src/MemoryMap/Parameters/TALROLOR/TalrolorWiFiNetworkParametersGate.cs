/*
 * Pins a Str16Param to index 49, last of the Wi-Fi run 45 to 49, Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiNetworkParametersGate : Str16Param
    {
        public TalrolorWiFiNetworkParametersGate() : base(49)
        {
            Value = string.Empty;
        }
    }
}
