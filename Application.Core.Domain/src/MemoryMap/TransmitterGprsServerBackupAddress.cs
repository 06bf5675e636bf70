/*
 * Str32Param subclass passing 4 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterGprsServerBackupAddress : Str32Param
    {
        public TransmitterGprsServerBackupAddress()
            : base(4)
        { }
    }
}
