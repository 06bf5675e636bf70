/*
 * Pins a Str8Param to index 18, after the Ethernet primary port at 17, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorEthernetBackupServerPortNumber : Str8Param
    {
        public TalrolorEthernetBackupServerPortNumber() : base(18)
        {
            Value = string.Empty;
        }
    }
}
