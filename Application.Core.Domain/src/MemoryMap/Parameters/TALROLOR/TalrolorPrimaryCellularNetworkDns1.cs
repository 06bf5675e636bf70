/*
 * Pins a Str16Param to index 1, before the second DNS entry at 2, with Value starting empty.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPrimaryCellularNetworkDns1 : Str16Param
    {
        public TalrolorPrimaryCellularNetworkDns1() : base(1)
        {
            Value = string.Empty;
        }
    }
}
