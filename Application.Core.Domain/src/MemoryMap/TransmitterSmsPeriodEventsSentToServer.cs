/*
 * Str8Param subclass passing 5 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsPeriodEventsSentToServer : Str8Param
    {
        public TransmitterSmsPeriodEventsSentToServer()
            : base(5)
        { }
    }
}
