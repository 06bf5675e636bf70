/*
 * Str16Param subclass that passes 5 to its base constructor and adds nothing else.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class FirstDtmfPhoneNumber : Str16Param
    {
        public FirstDtmfPhoneNumber()
            : base(5)
        { }
    }  
}
