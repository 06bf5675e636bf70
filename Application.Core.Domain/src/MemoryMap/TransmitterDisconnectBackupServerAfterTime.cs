/*
 * Dword parameter passing 22 to its base and starting Value at the shared read-only Default of
 * 30000.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterDisconnectBackupServerAfterTime : DwordParam
    {
        public static readonly uint Default = 30000;
        public TransmitterDisconnectBackupServerAfterTime()
            : base(22)
        { Value = Default; }
    }
}
