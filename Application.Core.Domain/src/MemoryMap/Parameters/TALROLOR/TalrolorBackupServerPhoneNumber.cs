/*
 * Pins a Str16Param to index 43 and overwrites its starting Value with an empty string.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorBackupServerPhoneNumber : Str16Param
    {
        public TalrolorBackupServerPhoneNumber() : base(43)
        {
            Value = string.Empty;
        }
    }
}
