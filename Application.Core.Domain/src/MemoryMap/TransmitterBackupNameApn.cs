/*
 * Str32Param subclass passing 9 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterBackupNameApn : Str32Param
    {
        public TransmitterBackupNameApn()
            : base(9)
        {
        }
    }
}
