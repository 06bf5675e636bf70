/*
 * String parameter with a 128-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str128Param : StrParamBase
    {
        public Str128Param()
        {
        }

        public Str128Param(int index) : base(index)
        {
            Type = ParamType.Str128;
            Length = 128;
        }
    }
}
