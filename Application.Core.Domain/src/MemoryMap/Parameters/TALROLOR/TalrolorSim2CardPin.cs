/*
 * Str16Param at index 44 with a fixed starting PIN, the same one the SIM1 class uses at 0.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim2CardPin : Str16Param
    {
        public TalrolorSim2CardPin() : base(44)
        {
            Value = "1111";
        }
    }
}
