/*
 * Pins a Str32Param to index 127, before the other backup APN slots at 128 and 129.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorBackupNameApn : Str32Param
    {
        public TalrolorBackupNameApn() : base(127){}
    }
}
