/*
 * String parameter with a 16-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str16Param : StrParamBase
    {
        public Str16Param()
        {
        }

        public Str16Param(int index) : base(index)
        {
            Type = ParamType.Str16;
            Length = 16;
        }
    }
}
