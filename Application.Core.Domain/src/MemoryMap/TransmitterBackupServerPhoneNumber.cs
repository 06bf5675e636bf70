/*
 * Str16Param subclass passing 18 to its base, starting with Value as an empty string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterBackupServerPhoneNumber : Str16Param
    {
        public TransmitterBackupServerPhoneNumber()
            : base(18)
        {
            Value = string.Empty;
        }
    }
}
