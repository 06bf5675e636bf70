/*
 * DwordParam at index 173 with no start value of its own, unlike the backup interval.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPrimaryServerInterval : DwordParam
    {
        public TalrolorEthernetPrimaryServerInterval() : base(173) { }
    }
}
