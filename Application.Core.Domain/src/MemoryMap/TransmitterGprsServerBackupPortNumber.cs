/*
 * Str8Param subclass passing 3 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterGprsServerBackupPortNumber : Str8Param
    {
        public TransmitterGprsServerBackupPortNumber()
            : base(3)
        { }
    }
}
