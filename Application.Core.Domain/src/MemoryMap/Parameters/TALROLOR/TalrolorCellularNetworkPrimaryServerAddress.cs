/*
 * Pins a Str32Param to index 3, beside TalrolorGprsServerBackupAddress at 4; Value comes from the
 * base.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorCellularNetworkPrimaryServerAddress : Str32Param
    {
        public TalrolorCellularNetworkPrimaryServerAddress() : base(3){}
    }
}
