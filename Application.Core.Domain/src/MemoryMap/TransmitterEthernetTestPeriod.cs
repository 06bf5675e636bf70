/*
 * Dword parameter passing 74 to its base constructor and starting Value at the shared read-only
 * Default of 6000.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetTestPeriod : DwordParam
    {
        public static readonly uint Default = 6000;
        public TransmitterEthernetTestPeriod()
            : base(74)
        {
            Value = Default;
        }
    }
}
