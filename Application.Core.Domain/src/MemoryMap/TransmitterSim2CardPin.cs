/*
 * Str8Param subclass passing 15 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSim2CardPin : Str8Param
    {
        public TransmitterSim2CardPin()
            : base(15)
        { }
    }
}
