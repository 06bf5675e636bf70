/*
 * ByteParam subclass passing 22 to its base and explicitly starting with Value 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterCommunicationParametersLock : ByteParam
    {
        public TransmitterCommunicationParametersLock()
            : base(22)
        {
            Value = 0;
        }
    }
}
