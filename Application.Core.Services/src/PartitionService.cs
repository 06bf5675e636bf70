/*
 * Picks partition slots on the observed device: the lowest unused partition id, and the first
 * partition not covered by any wireless keypad.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Partitions;
using Application.Core.Resources;
using System.Linq;

namespace Application.Core.Services
{
    public class PartitionService : IPartitionService
    {
        private readonly IDataContext _context;

        public PartitionService(IDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the lowest id from 0 to Counts.Partitions − 1 not held by an existing partition.
        /// With 4 slots and ids 0, 1 and 3 in use it returns 2, and when none is free it throws
        /// MissingFieldException with a resource message.
        /// </summary>
        public short GetFirstIndex()
        {
            var avialableIndexes = Enumerable.Range(0, _context.ObservableDevice.Counts.Partitions).Except(
                _context.ObservableDevice.Partitions.Select(e => (int)e.Id));

            if (avialableIndexes.Any())
            {
                return (short)avialableIndexes.First();
            }

            throw new System.MissingFieldException(Resource.AllPartitionsAreOccupied);
        }

        ///<summary>
        ///Returns the first partition that has no wireless keypad assigned.
        ///If there are no keypads at all, the first partition is returned.
        ///</summary>
        public IPartition GetFirstEmptyPartition()
        {
            // Only wireless inputs that are keypads take part; other wireless inputs do not affect
            // which partition counts as empty.
            var keypads = _context.ObservableDevice.WirelessInputs.Where(e => e is Domain.Inputs.IWirelessKeypad);

            if (keypads == null || !keypads.Any())
            {
                return _context.ObservableDevice.Partitions.FirstOrDefault();
            }

            // Returns null when every partition appears in some keypad's partition map.
            return _context.ObservableDevice.Partitions.FirstOrDefault(e => keypads.Count(k => k.Partitions.ContainsKey(e.Id)) == 0);
        }
    }
}
