/*
 * Pins a Str32Param to index 42, after the SIM2 photo address at 41.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPhotoServerAddress : Str32Param
    {
        public TalrolorEthernetPhotoServerAddress() : base(42){}
    }
}
