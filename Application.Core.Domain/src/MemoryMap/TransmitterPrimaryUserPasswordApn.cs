/*
 * Str32Param subclass passing 2 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterPrimaryUserPasswordApn : Str32Param
    {
        public TransmitterPrimaryUserPasswordApn()
            : base(2)
        {
        }
    }
}
