/*
 * Dword parameter passing 4 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSmsTestPeriod : DwordParam
    {
        public TransmitterSmsTestPeriod()
            : base(4)
        {
        }
    }
}
