/*
 * Pins a Str16Param to index 3 and overwrites its starting Value with an empty string.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryServerPhoneNumber : Str16Param
    {
        public TalrolorPrimaryServerPhoneNumber() : base(3)
        {
            Value = string.Empty;
        }
    }
}
