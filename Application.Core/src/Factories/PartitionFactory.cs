/*
 * Default partitions come from an id with fixed timings, and copies read an existing partition
 * through its interface, copying its timings and flags and cloning the name.
 */
using Application.Core.Domain.Partitions;
using Application.Core.Utils;

namespace Application.Core.Factories
{
    /// <summary>
    /// Builds default and copied partition records for TALROLOR and transmitter panels.
    /// </summary>
    public static class PartitionFactory
    {
        /// <summary>
        /// TALROLOR default: exit time 60 and alarm time 30, with sound signalling on for both entry and
        /// exit. IsDefault stays at the type's own default.
        /// </summary>
        public static TalrolorPartition GetPartition(short id)
        {
            return new TalrolorPartition {
                Id = id,
                Name = string.Empty,
                IsSoundSignallingOfTimeForEntry = true,
                IsSoundSignallingOfTimeForExit = true,
                TimeForExit = 60,
                AlarmTime = 30
            };
        }

        /// <summary>
        /// IsDefault is copied here, even though the fresh overload never sets it.
        /// </summary>
        public static TalrolorPartition GetPartition(ITalrolorPartition partition)
        {
            return new TalrolorPartition {
                Id = partition.Id,
                AlarmTime = partition.AlarmTime,
                IsDefault = partition.IsDefault,
                IsSoundSignallingOfTimeForEntry = partition.IsSoundSignallingOfTimeForEntry,
                IsSoundSignallingOfTimeForExit = partition.IsSoundSignallingOfTimeForExit,
                Name = partition.Name.StringClone(),
                TimeForExit = partition.TimeForExit
            };
        }

        /// <summary>
        /// Transmitter default: exit and entry time are both 30, against an exit time of 60 on a
        /// TALROLOR partition; no alarm time or sound signalling is set.
        /// </summary>
        public static TransmitterPartition GetTransmitterPartition(short id)
        {
            return new TransmitterPartition {
                Id = id,
                Name = string.Empty,
                TimeForExit = 30,
                TimeForEntry = 30
            };
        }

        /// <summary>
        /// Copies the id, a cloned name, the exit time and the entry time.
        /// </summary>
        public static TransmitterPartition GetTransmitterPartition(ITransmitterPartition partition)
        {
            return new TransmitterPartition {
                Id = partition.Id,
                Name = partition.Name.StringClone(),
                TimeForExit = partition.TimeForExit,
                TimeForEntry = partition.TimeForEntry
            };
        }
    }
}
