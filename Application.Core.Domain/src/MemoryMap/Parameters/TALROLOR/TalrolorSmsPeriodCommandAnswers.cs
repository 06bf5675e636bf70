/*
 * Pins a Str8Param to index 16, last of the four SMS period slots 13 to 16.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsPeriodCommandAnswers : Str8Param
    {
        public TalrolorSmsPeriodCommandAnswers() : base(16){}
    }
}
