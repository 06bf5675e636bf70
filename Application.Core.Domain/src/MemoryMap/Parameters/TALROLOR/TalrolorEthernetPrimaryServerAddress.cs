/*
 * Pins a Str32Param to index 117; Value is whatever the base constructor leaves.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPrimaryServerAddress : Str32Param
    {
        public TalrolorEthernetPrimaryServerAddress() : base(117){}
    }
}
