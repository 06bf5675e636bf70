/*
 * Pins a Str16Param to index 46, second of the Wi-Fi run 45 to 49, Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiNetworkParametersDns2 : Str16Param
    {
        public TalrolorWiFiNetworkParametersDns2() : base(46)
        {
            Value = string.Empty;
        }
    }
}
