/*
 * Pins a Str16Param to index 48, between address 47 and gate 49, Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiNetworkParametersMask : Str16Param
    {
        public TalrolorWiFiNetworkParametersMask() : base(48)
        {
            Value = string.Empty;
        }
    }
}
