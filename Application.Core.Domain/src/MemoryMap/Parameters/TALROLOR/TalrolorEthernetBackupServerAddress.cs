/*
 * Pins a Str32Param to index 118, right after the Ethernet primary address at 117.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetBackupServerAddress : Str32Param
    {
        public TalrolorEthernetBackupServerAddress() : base(118){}
    }
}
