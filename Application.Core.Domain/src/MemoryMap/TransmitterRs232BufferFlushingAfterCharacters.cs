/*
 * Dword parameter passing 19 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232BufferFlushingAfterCharacters : DwordParam
    {
        public TransmitterRs232BufferFlushingAfterCharacters()
            : base(19)
        { }
    }
}
