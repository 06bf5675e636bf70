/*
 * Partition arming states. SleepNight is 4 rather than 3, so the values 3 and anything above 4
 * name no member.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Partitions
{
    public enum PartitionState
    {
        [Description("PartitionDisarmed")]
        Disarmed = 0,
        [Description("PartitionStayDay")]
        StayDay = 1,
        [Description("PartitionArmAway")]
        ArmAway = 2,
        [Description("PartitionSleepNight")]
        SleepNight = 4
    }
}
