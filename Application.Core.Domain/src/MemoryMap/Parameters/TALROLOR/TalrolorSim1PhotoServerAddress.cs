/*
 * Pins a Str32Param to index 133; Value is whatever the base constructor leaves.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim1PhotoServerAddress : Str32Param
    {
        public TalrolorSim1PhotoServerAddress() : base(133){}
    }
}
