/*
 * Pins a Str8Param to index 22, after the SIM1 photo port at 21, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim2PhotoServerPort : Str8Param
    {
        public TalrolorSim2PhotoServerPort() : base(22)
        {
            Value = string.Empty;
        }
    }
}
