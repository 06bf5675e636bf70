/*
 * String parameter with a 64-byte field, in which StrParamBase keeps room for a trailing zero
 * byte.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class Str64Param : StrParamBase
    {
        public Str64Param()
        {
        }

        public Str64Param(int index) : base(index)
        {
            Type = ParamType.Str64;
            Length = 64;
        }
    }
}
