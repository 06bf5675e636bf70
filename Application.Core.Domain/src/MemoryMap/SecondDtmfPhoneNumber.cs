/*
 * Str16Param subclass that passes 6 to its base constructor and adds nothing else.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class SecondDtmfPhoneNumber : Str16Param
    {
        public SecondDtmfPhoneNumber()
            : base(6)
        { }
    }
}
