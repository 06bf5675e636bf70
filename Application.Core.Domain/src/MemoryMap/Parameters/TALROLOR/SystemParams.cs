/*
 * Declares the fixed-slot Talrolor system parameters. Each class passes its slot number to a
 * ByteParam, DwordParam or EmergencyButtonParam base, and several dword classes assign a starting
 * Value in their constructor. The option classes pack boolean switches into single bits of the
 * inherited Value: getters test a mask, and setters OR the mask in or AND its complement out, so
 * every other bit survives a write. The classes share no state besides public static fields such
 * as EmbeddedHttpServerMask and the Default values, which are common to all instances.
 * Construction sets the starting bits and values, after which properties can be read or written in
 * any order.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    /// <summary>
    /// Fire, help and panic buttons use consecutive slots 61, 62 and 63; the slot number is all
    /// these classes add to EmergencyButtonParam.
    /// </summary>
    public class TalrolorEmergencyButtonFire : EmergencyButtonParam
    {
        public TalrolorEmergencyButtonFire()
            : base(61)
        {
        }
    }

    public class TalrolorEmergencyButtonHelp : EmergencyButtonParam
    {
        public TalrolorEmergencyButtonHelp()
            : base(62)
        {
        }
    }

    public class TalrolorEmergencyButtonPanic : EmergencyButtonParam
    {
        public TalrolorEmergencyButtonPanic()
            : base(63)
        {
        }
    }

    /// <summary>
    /// The four priority bytes take consecutive slots 253 to 256, one class per link; none assigns
    /// Value, so each keeps whatever ByteParam sets.
    /// </summary>
    public class TalrolorEthernetPriority : ParamTypes.ByteParam
    {
        public TalrolorEthernetPriority()
            : base(253)
        { }
    }

    public class TalrolorCellularNetworkPriority : ParamTypes.ByteParam
    {
        public TalrolorCellularNetworkPriority()
            : base(254)
        { }
    }

    public class TalrolorSmsPriority : ParamTypes.ByteParam
    {
        public TalrolorSmsPriority()
            : base(255)
        { }
    }

    public class TalrolorWifiPriority : ParamTypes.ByteParam
    {
        public TalrolorWifiPriority()
            : base(256)
        { }
    }

    /// <summary>
    /// Holds twelve switches in the 32-bit word at slot 0, counting the static
    /// EmbeddedHttpServerMask; every mask is a distinct single bit, so the flags never overlap and
    /// setting one leaves the others unchanged.
    /// </summary>
    public class TalrolorGlobalOptions : ParamTypes.DwordParam
    {
        #region Masks
        private const uint CyclicTestsSendToServerMask = 0x8;
        private const uint DualSimEnableMask = 0x4000;
        private const uint EventsSentToServerMask = 0x4;
        private const uint EventsSentToUserMask = 0x10;
        private const uint CommandAnswersMask = 0x20;
        /// <summary>
        /// The not-connect-primary-first switch is kept per link: GPRS in bit 7 (0x80), Ethernet in
        /// bit 18 (0x40000) and Wi-Fi in bit 19 (0x80000).
        /// </summary>
        private const uint NotConnectPrimaryServerFirstGprsMask = 0x80;
        private const uint SendSmsImmediatelyMask = 0x100;
        private const uint FlushSmsFifoOnDisarmMask = 0x20000;
        private const uint WiFiWpsEnableMask = 0x400000;
        private const uint NotConnectPrimaryServerFirstEthMask = 0x40000;
        private const uint NotConnectPrimaryServerFirstWifiMask = 0x80000;
        #endregion

        #region Properties
        public bool IsCyclicTestsSendToServer
        {
            get => (Value & CyclicTestsSendToServerMask) != 0;
            // Example of the pattern every flag setter here shares: with Value 0x14, setting this
            // to true gives 0x14 | 0x8 = 0x1C, and setting it back to false gives 0x1C & ~0x8 =
            // 0x14.
            set => Value = value ? (Value | CyclicTestsSendToServerMask) : (Value & ~CyclicTestsSendToServerMask);
        }

        /// <summary>
        /// Public and static rather than a private const, so outside code can read it; it is one
        /// value shared by all instances, and IsEmbeddedHttpServer reads it on every access, so
        /// assigning it changes which bit that property uses for every instance.
        /// </summary>
        public static uint EmbeddedHttpServerMask = 0x100000;

        public bool IsEventsSentToServer
        {
            get => (Value & EventsSentToServerMask) != 0;
            set => Value = value ? (Value | EventsSentToServerMask) : (Value & ~EventsSentToServerMask);
        }

        public bool IsEventsSentToUser
        {
            get => (Value & EventsSentToUserMask) != 0;
            set => Value = value ? (Value | EventsSentToUserMask) : (Value & ~EventsSentToUserMask);
        }

        public bool IsCommandAnswers
        {
            get => (Value & CommandAnswersMask) != 0;
            set => Value = value ? (Value | CommandAnswersMask) : (Value & ~CommandAnswersMask);
        }

        public bool IsNotConnectPrimaryServerFirstGprs
        {
            get => (Value & NotConnectPrimaryServerFirstGprsMask) != 0;
            // Only bit 7 changes; the Ethernet and Wi-Fi variants of this switch are independent
            // bits and must be set separately.
            set => Value = value ? (Value | NotConnectPrimaryServerFirstGprsMask) : (Value & ~NotConnectPrimaryServerFirstGprsMask);
        }

        public bool IsNotConnectPrimaryServerFirstEth
        {
            get => (Value & NotConnectPrimaryServerFirstEthMask) != 0;
            set => Value = value ? (Value | NotConnectPrimaryServerFirstEthMask) : (Value & ~NotConnectPrimaryServerFirstEthMask);
        }

        public bool IsNotConnectPrimaryServerFirstWifi
        {
            get => (Value & NotConnectPrimaryServerFirstWifiMask) != 0;
            set => Value = value ? (Value | NotConnectPrimaryServerFirstWifiMask) : (Value & ~NotConnectPrimaryServerFirstWifiMask);
        }

        public bool IsSendSMSImmediately
        {
            get => (Value & SendSmsImmediatelyMask) != 0;
            set => Value = value ? (Value | SendSmsImmediatelyMask) : (Value & ~SendSmsImmediatelyMask);
        }

        public bool IsDualSimEnable
        {
            get => (Value & DualSimEnableMask) != 0;
            // Example: clearing this on 0x4010 gives 0x4010 & ~0x4000 = 0x0010, so only the
            // events-to-user bit remains set.
            set => Value = value ? (Value | DualSimEnableMask) : (Value & ~DualSimEnableMask);
        }

        public bool FlushSmsFifoOnDisarm
        {
            get => (Value & FlushSmsFifoOnDisarmMask) != 0;
            set => Value = value ? (Value | FlushSmsFifoOnDisarmMask) : (Value & ~FlushSmsFifoOnDisarmMask);
        }

        public bool WiFiWpsEnable
        {
            get => (Value & WiFiWpsEnableMask) != 0;
            // WPS is bit 22 (0x400000), the highest bit this class uses; bits 23 to 31 pass
            // through every write unchanged.
            set => Value = value ? (Value | WiFiWpsEnableMask) : (Value & ~WiFiWpsEnableMask);
        }

        public bool IsEmbeddedHttpServer
        {
            // Reads the static mask on each call, so it tests bit 20 (0x100000) unless that field
            // has been reassigned.
            get => (Value & EmbeddedHttpServerMask) != 0;
            set => Value = value ? (Value | EmbeddedHttpServerMask) : (Value & ~EmbeddedHttpServerMask);
        }
        #endregion

        public TalrolorGlobalOptions()
            : base(0)
        {
            // Zeroed after the base call, so a new instance starts with every switch off whatever
            // the base constructor stored.
            Value = 0;
        }
    }

    /// <summary>
    /// The timing and attempt parameters at slots 1 to 12 each take a fixed dword slot and set
    /// their starting Value in the constructor, except the two SMS limit classes at 11 and 12; this
    /// code does not fix their units.
    /// </summary>
    public class TalrolorGprsTestPeriod : ParamTypes.DwordParam
    {
        public TalrolorGprsTestPeriod()
            : base(1)
        {
            Value = 6000;
        }
    }

    public class TalrolorSmsTestPeriod : ParamTypes.DwordParam
    {
        public static uint Default = 10;

        public TalrolorSmsTestPeriod()
            : base(2)
        {
            Value = 60000;
        }
    }

    public class TalrolorServerIntervalBetweenConnectionAttempts : ParamTypes.DwordParam
    {
        public TalrolorServerIntervalBetweenConnectionAttempts()
            : base(3)
        {
            Value = 70;
        }
    }

    public class TalrolorSmsModeAfterUnsuccessulgAttempts : ParamTypes.DwordParam
    {
        public TalrolorSmsModeAfterUnsuccessulgAttempts()
            : base(4)
        {
            Value = 1;
        }
    }

    /// <summary>
    /// Default is static readonly and the constructor copies it into Value, so each new instance
    /// starts at 30000 and the two agree at construction.
    /// </summary>
    public class TalrolorDisconnectBackupServerAfterTime : ParamTypes.DwordParam
    {
        public static readonly uint Default = 30000;

        public TalrolorDisconnectBackupServerAfterTime()
            : base(6)
        {
            Value = Default;
        }
    }

    public class TalrolorServerBackupIntervalBetweenConnectionAttempts : ParamTypes.DwordParam
    {
        public static readonly uint Default = 7000;

        public TalrolorServerBackupIntervalBetweenConnectionAttempts()
            : base(7)
        {
            Value = Default;
        }
    }

    /// <summary>
    /// Starts at 1 attempt, the same number the primary-switch class at slot 9 takes from its
    /// Default.
    /// </summary>
    public class TalrolorConectionAttemptsBeforeSwichingToServerBackup : ParamTypes.DwordParam
    {
        public TalrolorConectionAttemptsBeforeSwichingToServerBackup()
            : base(8)
        {
            Value = 1;
        }
    }

    public class TalrolorConectionAttemptsBeforeSwichingToServerPrimary : ParamTypes.DwordParam
    {
        public static readonly uint Default = 1;

        public TalrolorConectionAttemptsBeforeSwichingToServerPrimary()
            : base(9)
        {
            Value = Default;
        }
    }

    public class TalrolorDetectionPowerFailureAfterTime : ParamTypes.DwordParam
    {
        public TalrolorDetectionPowerFailureAfterTime()
            : base(10)
        {
            Value = 60000;
        }
    }

    /// <summary>
    /// The constructor leaves Value as set by the base class and does not apply Default. The same
    /// holds for TalrolorSmsLimitsCounterReset.
    /// </summary>
    public class TalrolorSmsLimitsMaxQuantity : ParamTypes.DwordParam
    {
        public static uint Default = 10;

        public TalrolorSmsLimitsMaxQuantity()
            : base(11)
        {
        }
    }

    public class TalrolorSmsLimitsCounterReset : ParamTypes.DwordParam
    {
        public static uint Default = 360000;

        public TalrolorSmsLimitsCounterReset()
            : base(12)
        {
        }
    }

    /// <summary>
    /// Chooses which status items go with each test, one bit each (0x4, 0x8, 0x10, 0x20) in the
    /// word at slot 17; the properties never change any other bit.
    /// </summary>
    public class TalrolorSendWithEveryTestModifiers : ParamTypes.DwordParam
    {
        #region Private consts

        /// <summary>
        /// These masks are the same as in TalrolorSendWithEveryEventModifiers. Keep both classes in
        /// step.
        /// </summary>
        private readonly uint gsmSignalLevelQualityMask = 0x4;
        private readonly uint gsmStatusMask = 0x8;
        private readonly uint batteryVoltageMask = 0x10;
        private readonly uint powerSupplyVoltageMask = 0x20;
        #endregion

        public TalrolorSendWithEveryTestModifiers()
            : base(17)
        {
            // ORs these three bits into whatever the base left and does not touch the GSM status
            // bit, so from a zero base the word becomes 0x34.
            IsGsmSignalLevelQuality = true;
            IsBatteryVoltage = true;
            IsPowerSupplyVoltage = true;
        }

        #region Properties

        public bool IsGsmSignalLevelQuality
        {
            get { return (Value & gsmSignalLevelQualityMask) != 0; }
            // The masks are instance readonly fields rather than constants, but the set and clear
            // arithmetic is the same as in the other flag classes.
            set { Value = value ? (Value | gsmSignalLevelQualityMask) : (Value & ~gsmSignalLevelQualityMask); }
        }

        public bool IsGsmStatus
        {
            get { return (Value & gsmStatusMask) != 0; }
            set { Value = value ? (Value | gsmStatusMask) : (Value & ~gsmStatusMask); }
        }

        public bool IsBatteryVoltage
        {
            get { return (Value & batteryVoltageMask) != 0; }
            set { Value = value ? (Value | batteryVoltageMask) : (Value & ~batteryVoltageMask); }
        }

        public bool IsPowerSupplyVoltage
        {
            get { return (Value & powerSupplyVoltageMask) != 0; }
            set { Value = value ? (Value | powerSupplyVoltageMask) : (Value & ~powerSupplyVoltageMask); }
        }
        #endregion
    }

    /// <summary>
    /// Event counterpart of the class above, at slot 18 with the same four bit positions.
    /// </summary>
    public class TalrolorSendWithEveryEventModifiers : ParamTypes.DwordParam
    {
        #region Private consts

        private readonly uint gsmSignalLevelQualityMask = 0x4;
        private readonly uint gsmStatusMask = 0x8;
        private readonly uint batteryVoltageMask = 0x10;
        private readonly uint powerSupplyVoltageMask = 0x20;
        #endregion

        public TalrolorSendWithEveryEventModifiers()
            : base(18)
        {
            // Unlike the test variant, this also sets the GSM status bit, so from a zero base the
            // word becomes 0x3C.
            IsGsmSignalLevelQuality = true;
            IsGsmStatus = true;
            IsBatteryVoltage = true;
            IsPowerSupplyVoltage = true;
        }

        #region Properties

        public bool IsGsmSignalLevelQuality
        {
            get { return (Value & gsmSignalLevelQualityMask) != 0; }
            set { Value = value ? (Value | gsmSignalLevelQualityMask) : (Value & ~gsmSignalLevelQualityMask); }
        }

        public bool IsGsmStatus
        {
            get { return (Value & gsmStatusMask) != 0; }
            set { Value = value ? (Value | gsmStatusMask) : (Value & ~gsmStatusMask); }
        }

        public bool IsBatteryVoltage
        {
            get { return (Value & batteryVoltageMask) != 0; }
            set { Value = value ? (Value | batteryVoltageMask) : (Value & ~batteryVoltageMask); }
        }

        public bool IsPowerSupplyVoltage
        {
            get { return (Value & powerSupplyVoltageMask) != 0; }
            set { Value = value ? (Value | powerSupplyVoltageMask) : (Value & ~powerSupplyVoltageMask); }
        }
        #endregion
    }

    /// <summary>
    /// Holds thirteen security and display switches in slot 19, one consecutive bit each from bit 0
    /// (0x1) to bit 12 (0x1000); bits 13 to 31 are never changed here.
    /// </summary>
    public class TalrolorSystemOptions : ParamTypes.DwordParam
    {
        private const uint ShowFailuresHistoryWithSystemDiodeMask = 0x1;
        private const uint IgnoreAtsFailureMask = 0x2;
        private const uint RequestArmingConfirmationInCaseOfFailureMask = 0x4;
        private const uint AccessToAlarmAndFaultMemoryRequiresAuthorizationMask = 0x8;
        private const uint AlarmsAndInputsInterlockingStatesAreNotDisplayedMask = 0x10;
        private const uint TemporaryKeyboardLockAfterThreeAccessFailuresMask = 0x20;
        private const uint UseDuressCodeMask = 0x40;
        private const uint ShowPartitionArmingModeInsteadOfInputsInterlockingStatesMask = 0x80;
        private const uint PremisesLockMask = 0x100;
        private const uint DefaultsRestoralLockMask = 0x200;
        private const uint AllowQuickArmingWithoutUserAuthorizationMask = 0x400;
        private const uint AfterDisarmingDisableAlarmHistoryNotificationMask = 0x800;
        private const uint PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotagedMask = 0x1000;

        public bool IsShowFailuresHistoryWithSystemDiode
        {
            get => (Value & ShowFailuresHistoryWithSystemDiodeMask) != 0;
            set => Value = value ? (Value | ShowFailuresHistoryWithSystemDiodeMask) : (Value & ~ShowFailuresHistoryWithSystemDiodeMask);
        }

        public bool IsIgnoreAtsFailure
        {
            get => (Value & IgnoreAtsFailureMask) != 0;
            set => Value = value ? (Value | IgnoreAtsFailureMask) : (Value & ~IgnoreAtsFailureMask);
        }

        public bool IsRequestArmingConfirmationInCaseOfFailure
        {
            get => (Value & RequestArmingConfirmationInCaseOfFailureMask) != 0;
            set => Value = value ? (Value | RequestArmingConfirmationInCaseOfFailureMask) : (Value & ~RequestArmingConfirmationInCaseOfFailureMask);
        }

        public bool IsAccessToAlarmAndFaultMemoryRequiresAuthorization
        {
            get => (Value & AccessToAlarmAndFaultMemoryRequiresAuthorizationMask) != 0;
            set => Value = value ? (Value | AccessToAlarmAndFaultMemoryRequiresAuthorizationMask) : (Value & ~AccessToAlarmAndFaultMemoryRequiresAuthorizationMask);
        }

        public bool IsAlarmsAndInputsInterlockingStatesAreNotDisplayed
        {
            get => (Value & AlarmsAndInputsInterlockingStatesAreNotDisplayedMask) != 0;
            set => Value = value ? (Value | AlarmsAndInputsInterlockingStatesAreNotDisplayedMask) : (Value & ~AlarmsAndInputsInterlockingStatesAreNotDisplayedMask);
        }

        public bool IsTemporaryKeyboardLockAfterThreeAccessFailures
        {
            get => (Value & TemporaryKeyboardLockAfterThreeAccessFailuresMask) != 0;
            set => Value = value ? (Value | TemporaryKeyboardLockAfterThreeAccessFailuresMask) : (Value & ~TemporaryKeyboardLockAfterThreeAccessFailuresMask);
        }

        public bool IsUseDuressCode
        {
            get => (Value & UseDuressCodeMask) != 0;
            // Example: on 0x41, setting this to false gives 0x01, and
            // IsShowFailuresHistoryWithSystemDiode still reads true.
            set => Value = value ? (Value | UseDuressCodeMask) : (Value & ~UseDuressCodeMask);
        }

        public bool IsShowPartitionArmingModeInsteadOfInputsInterlockingStates
        {
            get => (Value & ShowPartitionArmingModeInsteadOfInputsInterlockingStatesMask) != 0;
            set => Value = value ? (Value | ShowPartitionArmingModeInsteadOfInputsInterlockingStatesMask) : (Value & ~ShowPartitionArmingModeInsteadOfInputsInterlockingStatesMask);
        }

        public bool IsPremisesLock
        {
            get => (Value & PremisesLockMask) != 0;
            set => Value = value ? (Value | PremisesLockMask) : (Value & ~PremisesLockMask);
        }

        public bool IsDefaultsRestoralLock
        {
            get => (Value & DefaultsRestoralLockMask) != 0;
            set => Value = value ? (Value | DefaultsRestoralLockMask) : (Value & ~DefaultsRestoralLockMask);
        }

        public bool IsAllowQuickArmingWithoutUserAuthorization
        {
            get => (Value & AllowQuickArmingWithoutUserAuthorizationMask) != 0;
            set => Value = value ? (Value | AllowQuickArmingWithoutUserAuthorizationMask) : (Value & ~AllowQuickArmingWithoutUserAuthorizationMask);
        }

        public bool IsAfterDisarmingDisableAlarmHistoryNotification
        {
            get => (Value & AfterDisarmingDisableAlarmHistoryNotificationMask) != 0;
            set => Value = value ? (Value | AfterDisarmingDisableAlarmHistoryNotificationMask) : (Value & ~AfterDisarmingDisableAlarmHistoryNotificationMask);
        }

        public bool IsPreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged
        {
            get => (Value & PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotagedMask) != 0;
            set => Value = value ? (Value | PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotagedMask) : (Value & ~PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotagedMask);
        }

        /// <summary>
        /// No Value is assigned, so every switch starts as the base constructor leaves it.
        /// </summary>
        public TalrolorSystemOptions()
            : base(19)
        {
        }
    }
}
