/*
 * Str32Param subclass passing 1 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterPrimaryUseIdApn : Str32Param
    {
        public TransmitterPrimaryUseIdApn()
            : base(1)
        {
        }
    }
}
