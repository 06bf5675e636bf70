/*
 * Str8Param subclass passing 0 to its base constructor and starting Value at a fixed default code
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterServiceCode : Str8Param
    {
        public TransmitterServiceCode()
            : base(0)
        {
            Value = "1111";
        }
    }
}
