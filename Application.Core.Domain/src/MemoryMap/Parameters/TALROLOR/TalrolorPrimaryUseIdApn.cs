/*
 * Pins a Str32Param to index 1, between the primary APN name and password.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryUseIdApn : Str32Param
    {
        public TalrolorPrimaryUseIdApn() : base(1){}
    }
}
