/*
 * Pins a Str8Param to index 21, before the SIM2 photo port at 22, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim1PhotoServerPort : Str8Param
    {
        public TalrolorSim1PhotoServerPort() : base(21)
        {
            Value = string.Empty;
        }
    }
}
