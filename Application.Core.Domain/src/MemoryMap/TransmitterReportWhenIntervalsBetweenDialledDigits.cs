/*
 * Dword parameter passing 28 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterReportWhenIntervalsBetweenDialledDigits : DwordParam
    {
        public TransmitterReportWhenIntervalsBetweenDialledDigits()
            : base(28)
        {}
    }
}
