/*
 * Str8Param subclass passing 6 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsPeriodEventsSentToUser : Str8Param
    {
        public TransmitterSmsPeriodEventsSentToUser()
            : base(6)
        { }
    }
}
