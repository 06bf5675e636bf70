/*
 * Str16Param subclass passing 2 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterPrimaryServerPhoneNumber : Str16Param
    {
        public TransmitterPrimaryServerPhoneNumber()
            : base(2)
        {
            Value = string.Empty;
        }
    }
}
