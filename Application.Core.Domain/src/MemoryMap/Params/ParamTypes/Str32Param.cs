/*
 * String parameter with a 32-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str32Param : StrParamBase
    {
        public Str32Param()
        {
        }

        public Str32Param(int index) : base(index)
        {
            Type = ParamType.Str32;
            Length = 32;
        }
    }
}
