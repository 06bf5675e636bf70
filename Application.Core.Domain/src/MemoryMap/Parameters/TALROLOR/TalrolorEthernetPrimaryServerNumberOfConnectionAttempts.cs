/*
 * DwordParam at index 170; it sets no Default, so Value starts wherever the base leaves it.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPrimaryServerNumberOfConnectionAttempts : DwordParam
    {
        public TalrolorEthernetPrimaryServerNumberOfConnectionAttempts() : base(170) { }
    }
}
