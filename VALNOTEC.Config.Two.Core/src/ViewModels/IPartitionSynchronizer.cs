/*
 * Contract for refreshing the partitions of a given device.
 */
using Application.Core.Domain.Device;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public interface IPartitionSynchronizer
    {
        /// <summary>
        /// Callers that omit validates pass true.
        /// </summary>
        void RefreshPartitions(IDevice device, bool validates = true);
    }
}
