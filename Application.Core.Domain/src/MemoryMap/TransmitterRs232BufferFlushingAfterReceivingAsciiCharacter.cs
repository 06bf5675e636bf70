/*
 * ByteParam subclass passing 5 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232BufferFlushingAfterReceivingAsciiCharacter : ByteParam
    {
        public TransmitterRs232BufferFlushingAfterReceivingAsciiCharacter()
            : base(5)
        {
        }
    }
}
