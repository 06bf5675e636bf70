/*
 * Dword parameter passing 79 to its base constructor and starting Value at the shared read-only
 * Default of 30000.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetBackupServerDisconnectAfterTime : DwordParam
    {
        public static readonly uint Default = 30000;
        public TransmitterEthernetBackupServerDisconnectAfterTime()
            : base(79)
        {
            Value = Default;
        }
    }
}
