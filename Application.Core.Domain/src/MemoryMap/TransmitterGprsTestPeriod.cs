/*
 * Dword parameter passing 3 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterGprsTestPeriod : DwordParam
    {
        public TransmitterGprsTestPeriod()
            : base(3)
        {
        }
    }
}
