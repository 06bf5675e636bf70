/*
 * Pins a Str8Param to index 11, one before the backup port at 12, and starts Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorCellularNetworkPrimaryServerPortNumber : Str8Param
    {
        public TalrolorCellularNetworkPrimaryServerPortNumber() : base(11)
        {
            Value = string.Empty;
        }
    }
}
