/*
 * DwordParam at index 177, seeded from its public static Default, which callers can read without
 * an instance.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetBackupServerDisconnectAfterTime : DwordParam
    {
        public static readonly uint Default = 30000;

        public TalrolorEthernetBackupServerDisconnectAfterTime() : base(177)
        {
            Value = Default;
        }
    }
}
