/*
 * Str32Param subclass passing 8 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetBackupServerAddress : Str32Param
    {
        public TransmitterEthernetBackupServerAddress()
            : base(8)
        { }
    }
}
