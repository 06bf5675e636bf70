/*
 * Str8Param subclass passing 1 to its base constructor and starting Value at a fixed default code
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterPin1Code : Str8Param
    {
        public TransmitterPin1Code()
            : base(1)
        {
            Value = "1111";
        }
    }
}
