/*
 * Pins a Str8Param to index 0 and gives Value a fixed starting code.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorServiceCode : Str8Param
    {
        public TalrolorServiceCode() : base(0)
        {
            Value = "0000";
        }
    }
}
