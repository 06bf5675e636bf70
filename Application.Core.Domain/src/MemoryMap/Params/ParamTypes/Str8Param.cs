/*
 * String parameter with an 8-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str8Param : StrParamBase
    {
        public Str8Param()
        {
        }

        public Str8Param(int index) : base(index)
        {
            Type = ParamType.Str8;
            Length = 8;
        }
    }
}
