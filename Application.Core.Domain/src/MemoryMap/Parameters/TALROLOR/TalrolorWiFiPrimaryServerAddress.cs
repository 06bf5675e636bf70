/*
 * Pins a Str32Param to index 131, before the Wi-Fi backup address at 132.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiPrimaryServerAddress : Str32Param
    {
        public TalrolorWiFiPrimaryServerAddress() : base(131){}
    }
}
