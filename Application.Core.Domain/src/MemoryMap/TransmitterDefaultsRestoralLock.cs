/*
 * ByteParam subclass passing 23 to its base and explicitly starting with Value 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterDefaultsRestoralLock : ByteParam
    {
        public TransmitterDefaultsRestoralLock()
            : base(23)
        {
            Value = 0;
        }
    }
}
