/*
 * Dword parameter constructed with base argument 64; each construction also sets the shared static
 * DefaultValue to 10, leaving Value untouched.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class DetectOffHookAfter : DwordParam
    {
        public DetectOffHookAfter()
            : base(64)
        {
            DefaultValue = 10;
        }
        public static uint DefaultValue { get; set; }
    }
}
