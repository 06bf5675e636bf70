/*
 * DwordParam at index 265 that starts from its static Default of one, as the Wi-Fi primary
 * counterpart at 264 also does.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiBackupServerNumberOfConnectionAttempts : DwordParam
    {
        public static readonly uint Default = 1;

        public TalrolorWiFiBackupServerNumberOfConnectionAttempts() : base(265)
        {
            Value = Default;
        }
    }
}
