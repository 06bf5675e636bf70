/*
 * DwordParam at index 270, seeded from its public static Default, the same figure as the Ethernet
 * disconnect time at 177.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiBackupServerDisconnectAfterTime : DwordParam
    {
        public static readonly uint Default = 30000;

        public TalrolorWiFiBackupServerDisconnectAfterTime() : base(270)
        {
            Value = Default;
        }
    }
}
