/*
 * Pins a Str32Param to index 4, after the cellular primary address at 3.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorGprsServerBackupAddress : Str32Param
    {
        public TalrolorGprsServerBackupAddress() : base(4){}
    }
}
