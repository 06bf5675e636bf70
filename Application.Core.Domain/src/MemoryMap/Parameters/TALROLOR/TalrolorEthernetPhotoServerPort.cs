/*
 * Pins a Str8Param to index 23, after the two SIM photo ports, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPhotoServerPort : Str8Param
    {
        public TalrolorEthernetPhotoServerPort() : base(23)
        {
            Value = string.Empty;
        }
    }
}
