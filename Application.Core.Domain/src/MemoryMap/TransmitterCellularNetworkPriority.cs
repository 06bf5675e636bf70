/*
 * ByteParam subclass passing 19 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCellularNetworkPriority : ByteParam
    {
        public TransmitterCellularNetworkPriority()
            : base(19)
        { }
    }
}
