/*
 * Str32Param subclass passing 11 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterBackupUserPasswordApn : Str32Param
    {
        public TransmitterBackupUserPasswordApn ()
            : base(11)
        {}
    }
}
