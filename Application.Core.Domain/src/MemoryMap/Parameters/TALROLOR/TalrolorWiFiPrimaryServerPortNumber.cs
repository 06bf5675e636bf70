/*
 * Pins a Str8Param to index 19, before the Wi-Fi backup port at 20, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiPrimaryServerPortNumber : Str8Param
    {
        public TalrolorWiFiPrimaryServerPortNumber() : base(19)
        {
            Value = string.Empty;
        }
    }
}
