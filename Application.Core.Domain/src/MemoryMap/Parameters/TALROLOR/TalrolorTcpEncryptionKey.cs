/*
 * Pins a Str64Param to index 0, before the SMS key at 1.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorTcpEncryptionKey : Str64Param
    {
        public TalrolorTcpEncryptionKey() : base(0){}
    }
}
