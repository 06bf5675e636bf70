/*
 * Dword parameter passing 23 to its base constructor and starting Value at the shared read-only
 * Default of 7000.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterServerBackupIntervalBetweenConnectionAttempts : DwordParam
    {
        public static readonly uint Default = 7000;

        public TransmitterServerBackupIntervalBetweenConnectionAttempts()
            : base(23)
        { Value = Default; }
    }
}
