/*
 * Dword parameter passing 18 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232BufferFlushingAfterTime : DwordParam
    {
        public TransmitterRs232BufferFlushingAfterTime()
            : base(18)
        { }
    }
}
