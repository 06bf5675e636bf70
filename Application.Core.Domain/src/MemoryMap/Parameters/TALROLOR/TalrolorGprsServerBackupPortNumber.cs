/*
 * Pins a Str8Param to index 12, after the cellular primary port at 11, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorGprsServerBackupPortNumber : Str8Param
    {
        public TalrolorGprsServerBackupPortNumber() : base(12)
        {
            Value = string.Empty;
        }
    }
}
