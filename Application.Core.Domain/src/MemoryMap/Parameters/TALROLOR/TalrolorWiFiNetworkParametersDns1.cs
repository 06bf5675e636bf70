/*
 * Pins a Str16Param to index 45, first of the Wi-Fi run 45 to 49, Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiNetworkParametersDns1 : Str16Param
    {
        public TalrolorWiFiNetworkParametersDns1() : base(45)
        {
            Value = string.Empty;
        }
    }
}
