/*
 * Pins a Str16Param to index 2, after the first DNS entry at 1, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryCellularNetworkDns2 : Str16Param
    {
        public TalrolorPrimaryCellularNetworkDns2() : base(2)
        {
            Value = string.Empty;
        }
    }
}
