/*
 * DwordParam at index 264, seeded from the public static Defult, set to one like the Wi-Fi backup
 * attempt count at 265.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiPrimaryServerNumberOfConnectionAttempts : DwordParam
    {
        public static readonly uint Defult = 1;

        public TalrolorWiFiPrimaryServerNumberOfConnectionAttempts() : base(264)
        {
            Value = Defult;
        }
    }
}
