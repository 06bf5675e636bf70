/*
 * Parameter storage types with codes 0 to 10; the Str members differ by size suffix, and plain Str
 * comes last.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params
{
    public enum ParamType
    {
        Byte = 0,
        Word = 1,
        Dword = 2,
        Str8 = 3,
        Str16 = 4,
        Str32 = 5,
        Str64 = 6,
        Str128 = 7,
        Str256 = 8,
        Dta = 9,
        Str = 10,
    }
}
