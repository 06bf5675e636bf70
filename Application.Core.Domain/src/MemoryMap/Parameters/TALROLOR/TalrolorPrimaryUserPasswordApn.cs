/*
 * Pins a Str32Param to index 2, last of the primary APN slots 0 to 2.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryUserPasswordApn : Str32Param
    {
        public TalrolorPrimaryUserPasswordApn() : base(2){}
    }
}
