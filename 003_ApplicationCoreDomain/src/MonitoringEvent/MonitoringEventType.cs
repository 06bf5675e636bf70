namespace Application.Core.Domain.MonitoringEvent
{
    /// <summary>
    /// Event codes are one byte; 0x33 is not assigned.
    /// </summary>
    public enum MonitoringEventType
    {
        InputArm = 0x00,
        InputDisarm = 0x01,
        PartitionArmOld = 0x02,
        PartitionDisarm = 0x03,
        OutputOn = 0x04,
        OutputOff = 0x05,
        Failure = 0x06,
        FailureEnd = 0x07,
        ServiceBegin = 0x08,
        ServiceEnd = 0x09,
        TimerTimeout = 0x0A,
        TimerUpdate = 0x0B,
        InputLock = 0x0C,
        EndOfInputLock = 0x0D,
        FacilityLock = 0x0E,
        FacilityUnlock = 0x0F,
        BearerLost = 0x10,
        BearerRestore = 0x11,
        Notification = 0x12,
        Rfid125KReadout = 0x13,
        StateBegin = 0x14,
        StateEnd = 0x15,
        EcTimerTimeout = 0x16,
        EcTimerUpdate = 0x17,
        AccessCode = 0x18,
        DialerData = 0x19,
        ZoneTamper = 0x1A,
        ZoneTamperRestore = 0x1B,
        OutputFailure = 0x1C,
        OutputRestore = 0x1D,
        PowerOutFailure = 0x1E,
        PowerOutRestore = 0x1F,
        KeypadCommunicationLost = 0x20,
        KeypadCommunicationRestore = 0x21,
        KeypadTamper = 0x22,
        KeypadTamperRestore = 0x23,
        KeypadPowerFailure = 0x24,
        KeypadPowerRestore = 0x25,
        KeyswitchAlarm = 0x26,
        KeypadAlarm = 0x27,
        InputLost = 0x28,
        InputRestore = 0x29,
        InputPowerFailure = 0x2A,
        InputPowerRestore = 0x2B,
        TimeToService = 0x2C,
        InputServiceEnd = 0x2D,
        MalfunctionOfZone = 0x2E,
        MalfunctionEndInZone = 0x2F,
        PartitionArm = 0x30,
        PartitionArmStay = 0x31,
        PartitionArmNight = 0x32,
        SirenLowBatteryBegin = 0x34,
        SirenLowBatteryRestore = 0x35,

        /// <summary>
        /// 0xFF, the top of the byte range, is used for unknown events.
        /// </summary>
        Unknown = 0xFF,
    }
}
