/*
 * DwordParam at index 171 that starts from its static Default of one, while the primary
 * counterpart at 170 sets no start value.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetBackupServerNumberOfConnectionAttempts : DwordParam
    {
        public static readonly uint Default = 1;

        public TalrolorEthernetBackupServerNumberOfConnectionAttempts() : base(171)
        {
            Value = Default;
        }
    }
}
