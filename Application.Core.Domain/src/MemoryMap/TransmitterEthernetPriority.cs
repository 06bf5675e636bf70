/*
 * ByteParam subclass passing 18 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetPriority : ByteParam
    {
        public TransmitterEthernetPriority()
            : base(18)
        { }
    }
}
