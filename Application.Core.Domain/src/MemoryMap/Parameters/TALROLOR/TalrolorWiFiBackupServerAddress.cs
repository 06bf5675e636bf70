/*
 * Pins a Str32Param to index 132, after the Wi-Fi primary address at 131.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiBackupServerAddress : Str32Param
    {
        public TalrolorWiFiBackupServerAddress() : base(132){}
    }
}
