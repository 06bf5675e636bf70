/*
 * Dword parameter passing 73 to its base constructor and starting Value at the shared read-only
 * Default of 1.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetBackupServerNumberOfConnectionAttempts : DwordParam
    {
        public static readonly uint Default = 1;
        public TransmitterEthernetBackupServerNumberOfConnectionAttempts()
            : base(73)
        {
            Value = Default;
        }
    }
}
