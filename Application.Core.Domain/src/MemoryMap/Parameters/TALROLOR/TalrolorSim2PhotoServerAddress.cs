/*
 * Pins a Str32Param to index 41, before the Ethernet photo address at 42.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim2PhotoServerAddress : Str32Param
    {
        public TalrolorSim2PhotoServerAddress() : base(41) {}
    }
}
