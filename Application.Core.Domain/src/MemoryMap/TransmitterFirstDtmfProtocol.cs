/*
 * ByteParam with base argument 7 whose byte Value is also viewed as a ProtocolType.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterFirstDtmfProtocol : ByteParam
    {
        public ProtocolType Protocol
        {
            // The cast accepts any byte, including values with no named ProtocolType member; the
            // setter keeps only the low eight bits of the enum's number.
            get { return (ProtocolType)Value; }
            set { Value = (byte)value; }
        }
        public TransmitterFirstDtmfProtocol()
            : base(7)
        { }
    }
}
