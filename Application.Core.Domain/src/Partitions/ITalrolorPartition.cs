/*
 * Adds timing to the partition contract: exit and alarm times, entry and exit sound flags, and
 * automatic arm and disarm times of day, each paired with an enabling flag.
 */
using System;

namespace Application.Core.Domain.Partitions
{
    public interface ITalrolorPartition : IPartition, ICloneable
    {
        short TimeForExit { get; set; }
        short AlarmTime { get; set; }
        bool IsSoundSignallingOfTimeForEntry { get; set; }
        bool IsSoundSignallingOfTimeForExit { get; set; }
        bool IsAutoArmingTime { get; set; }
        TimeSpan AutoArmingTime { get; set; }
        bool IsAutoDisarmingTime { get; set; }
        TimeSpan AutoDisarmingTime { get; set; }
        bool IsDefault { get; set; }
    }
}
