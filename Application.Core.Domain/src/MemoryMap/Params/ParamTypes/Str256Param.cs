/*
 * String parameter with a 256-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str256Param : StrParamBase
    {
        public Str256Param()
        {
        }

        public Str256Param(int index) : base(index)
        {
            Type = ParamType.Str256;
            Length = 256;
        }
    }
}
