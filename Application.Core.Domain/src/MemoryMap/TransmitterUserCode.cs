/*
 * Str32Param subclass passing 13 to its base constructor; nothing else.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterUserCode: Str32Param
    {
        public TransmitterUserCode()
            : base(13)
        { }
    }
}
