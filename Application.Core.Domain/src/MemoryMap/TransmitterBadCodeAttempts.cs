/*
 * ByteParam subclass passing 21 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterBadCodeAttempts : ByteParam
    {
        public TransmitterBadCodeAttempts()
            : base(21)
        { }
    }
}
