/*
 * DwordParam at index 176, seeded from its static Default; the Wi-Fi twin at 269 uses the same
 * figure.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetBackupServerInterval : DwordParam
    {
        public static readonly uint Default = 7000;

        public TalrolorEthernetBackupServerInterval() : base(176)
        {
            Value = Default;
        }
    }
}
