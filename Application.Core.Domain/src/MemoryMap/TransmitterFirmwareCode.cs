/*
 * Str16Param subclass passing 19 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterFirmwareCode : Str16Param
    {
        public TransmitterFirmwareCode()
            : base(19)
        {
            Value = string.Empty;
        }
    }
}
