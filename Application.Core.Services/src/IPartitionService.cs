using Application.Core.Domain.Partitions;

namespace Application.Core.Services
{
    /// <summary>
    /// Finds partition indexes for new partitions.
    /// </summary>
    public interface IPartitionService
    {
        /// <summary>
        /// Gets the first index.
        /// </summary>
        /// <returns></returns>
        short GetFirstIndex();

        /// <summary>
        /// Returns the first partition that is empty.
        /// </summary>
        IPartition GetFirstEmptyPartition();
    }
}
