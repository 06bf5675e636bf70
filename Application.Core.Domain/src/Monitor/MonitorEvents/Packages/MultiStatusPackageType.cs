/*
 * Multi-status package kinds coded 0 to 21 with no gaps, from Alarms at 1 to UsedOutputs at 21.
 * Unknown is 0, so an unset value reads as Unknown. A code outside 0 to 21 casts to an unnamed
 * value.
 */
namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public enum MultiStatusPackageType
    {
        Unknown             = 0,
        Alarms              = 1,
        Lock                = 2,
        Tamper              = 3,
        Timeouts            = 4,
        OutputsAlarms       = 5,
        PartitionsState     = 6,
        BatteryVoltage      = 7,
        ACVoltage           = 8,
        PSTNVoltage         = 9,
        PSTNThreshold       = 10,
        Failures            = 11,
        Wireless            = 12,
        WirelessSignalStrength = 13,
        MobileTech          = 14,
        ServerConn          = 15,
        PartitionStatus     = 16,
        Service             = 17,
        Malfunction         = 18,
        ZoneStatus          = 19,
        UsedPartitions      = 20,
        UsedOutputs         = 21,
    }
}
