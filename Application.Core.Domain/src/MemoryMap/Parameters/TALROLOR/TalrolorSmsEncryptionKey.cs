/*
 * Pins a Str64Param to index 1, after the TCP key at 0.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsEncryptionKey : Str64Param
    {
        public TalrolorSmsEncryptionKey() : base(1){}
    }
}
