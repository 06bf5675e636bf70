/*
 * Pins a Str8Param to index 20, after the Wi-Fi primary port at 19, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiBackupServerPortNumber : Str8Param
    {
        public TalrolorWiFiBackupServerPortNumber() : base(20)
        {
            Value = string.Empty;
        }
    }
}
