/*
 * Str64Param subclass passing 0 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterTcpEncryptionKey : Str64Param
    {
        public TransmitterTcpEncryptionKey()
            : base(0)
        {
        }
    }
}
