/*
 * DwordParam at index 269, seeded from its public static Default, matching the Ethernet backup
 * interval at 176.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiBackupServerInterval : DwordParam
    {
        public static readonly uint Default = 7000;

        public TalrolorWiFiBackupServerInterval() : base(269)
        {
            Value = Default;
        }
    }
}
