/*
 * Str32Param subclass passing 10 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterBackupUseIdApn : Str32Param
    {
        public TransmitterBackupUseIdApn()
            : base(10)
        {}
    }
}
