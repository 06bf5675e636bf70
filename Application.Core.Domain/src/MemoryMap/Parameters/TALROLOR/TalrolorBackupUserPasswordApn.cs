/*
 * Pins a Str32Param to index 129, last of the three backup APN slots 127 to 129.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorBackupUserPasswordApn : Str32Param
    {
        public TalrolorBackupUserPasswordApn() : base(129){}
    }
}
