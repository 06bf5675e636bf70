/*
 * Pins a Str8Param to index 17, before the Ethernet backup port at 18, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetPrimaryServerPortNumber : Str8Param
    {
        public TalrolorEthernetPrimaryServerPortNumber() : base(17)
        {
            Value = string.Empty;
        }
    }
}
