/*
 * Pins a Str32Param to index 128, between the backup APN name and password slots.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorBackupUseIdApn : Str32Param
    {
        public TalrolorBackupUseIdApn() : base(128){}
    }
}
