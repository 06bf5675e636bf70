/*
 * Str8Param subclass passing 7 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsPeriodCommandAnswers : Str8Param
    {
        public TransmitterSmsPeriodCommandAnswers()
            : base(7)
        { }
    }
}
