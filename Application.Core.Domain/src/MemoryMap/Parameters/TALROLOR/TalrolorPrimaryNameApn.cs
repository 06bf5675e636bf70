/*
 * Pins a Str32Param to index 0, first of the primary APN slots 0 to 2.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryNameApn : Str32Param
    {
        public TalrolorPrimaryNameApn() : base(0) {}
    }
}
