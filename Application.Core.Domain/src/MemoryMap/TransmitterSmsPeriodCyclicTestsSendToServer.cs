/*
 * Str8Param subclass passing 4 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsPeriodCyclicTestsSendToServer : Str8Param
    {
        public TransmitterSmsPeriodCyclicTestsSendToServer()
            : base(4)
        { }
    }
}
