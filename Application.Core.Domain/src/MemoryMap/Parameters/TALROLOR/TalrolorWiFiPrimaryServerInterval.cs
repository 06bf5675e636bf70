/*
 * DwordParam at index 267 with no start value of its own.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWiFiPrimaryServerInterval : DwordParam
    {
        public TalrolorWiFiPrimaryServerInterval() : base(267) { }
    }
}
