/*
 * Str16Param at index 0 with a fixed starting PIN, the same one the SIM2 class uses.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSim1CardPin : Str16Param
    {
        public TalrolorSim1CardPin() : base(0)
        {
            Value = "1111";
        }
    }
}
