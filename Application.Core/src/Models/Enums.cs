/*
 * Enumerations shared across the application: connection task kinds, file extensions, monitoring
 * group kinds, password dialog kinds and time settings. Most members take implicit values, each
 * one the previous value plus one. Inserting or reordering a member therefore shifts every later
 * value and changes any stored or compared numbers. Some members carry a System.ComponentModel
 * Description attribute and others carry none.
 */
using System.ComponentModel;

namespace Application.Core.Models
{
    public enum ConnectionTaskType
    {
        /// <summary>
        /// Implicit values run from 0 through 10 in declaration order; the trailing comma after
        /// RefreshSmart is allowed and adds no member.
        /// </summary>
        ReadConfig,
        WriteConfig,
        UpdateFirmware,
        EventHistory,
        DetectDevice,
        RestoreDefault,
        ReadSingleSmart,
        WriteSingleSmart,
        PairUnpairSmart,
        RemoveDevices,
        RefreshSmart,
    }

    public enum FileExtension
    {
        /// <summary>
        /// Unknown is pinned at 0, the default of an unset enum field, and the rest follow upward
        /// from 1, so Emi is 1 and Lzma is 14.
        /// </summary>
        Unknown = 0,
        [Description("EncryptedMemoryImage")]
        Emi,
        [Description("ConfigurationMemoryImage")]
        Cmi,
        /// <summary>
        /// Members without a Description attribute, such as Efi and Efi2, yield nothing when that
        /// attribute is looked up.
        /// </summary>
        Efi,
        Efi2,
        [Description("LogFile")]
        Log,
        [Description("CommaSeparatedValues")]
        Csv,
        [Description("EncryptedLogFile")]
        Elg,
        Tmp,
        Cmf,
        Upd,
        Hst,
        Txt,
        Mm122,
        Lzma
    }

    public enum MonitoringGroupType
    {
        /// <summary>
        /// None takes 0, the default of an unassigned value, and the other members count up from 1
        /// in declaration order.
        /// </summary>
        None,
        Zone,
        Output,
        Partition,
        DualSim,
        SingleSim,
        Simple,
        InfoExt,
        Event,
        Input,
        InputsOnOff,
        ZoneAlarms,
        ControlPanelState,
        EventsOperativeControl,
        OutputsControl,
        PGM_OUTPUTS_PANEL,
        PartitionStates,
        PartitionTransmitter,
        SensorsTransmitter,
        WiredControlOutputTransmitter,
        StayArmingOrStayArmedPartitionChanged,
        SimStates,
        SimCard1,
        SimCard2,
        Standard,
        High,
        LowInput,
        TransientInput,
        EventsInsertionsRemovalsRs485OrGmpBus,
        InsertionRemoveryRs485OrGmpBus
    }

    public enum PasswordDialogType
    {
        /// <summary>
        /// Values run from 0 to 5 in declaration order.
        /// </summary>
        ServiceCode,
        OsmPassword,
        OsmData,
        FirmwareCode,
        MonitorDeviceCode,
        DeviceTemporarilyBlocked
    }

    public enum TimeElement
    {
        /// <summary>
        /// Special settings sit far below zero, set as explicit values followed by implicit
        /// successors: UNKNOWN is -255, INACTIVE -254, ALWAYS -253, then ALWAYS_Alarm -252 up to
        /// ALWAYS_AlarmAndChirp -247.
        /// </summary>
        [Description("Unknown")]
        UNKNOWN = -255,
        [Description("Inactive")]
        INACTIVE = -254,
        [Description("Always")]
        ALWAYS = -253,

        [Description("ALWAYS_Alarm")]
        ALWAYS_Alarm,
        [Description("ALWAYS_ArmedStatus")]
        ALWAYS_ArmedStatus,
        [Description("ALWAYS_PowerSupplyFault")]
        ALWAYS_PowerSupplyFault,
        [Description("ALWAYS_CommunicationLoss")]
        ALWAYS_CommunicationLoss,
        [Description("ALWAYS_GsmJammingIndicator")]
        ALWAYS_GsmJammingIndicator,
        [Description("ALWAYS_AlarmAndChirp")]
        ALWAYS_AlarmAndChirp,

        /// <summary>
        /// NODISABLE is fixed at -246, exactly the value after -247, so the run stays contiguous;
        /// the members after it continue up to IMMEDIATELY at -237.
        /// </summary>
        [Description("NoDisable")]
        NODISABLE = -246,
        [Description("Always disarm")]
        ALWAYS_Disarm,
        [Description("Always fault")]
        ALWAYS_Fault,
        [Description("Always fire")]
        ALWAYS_Fire,
        [Description("Always suspend")]
        ALWAYS_Suspend,
        [Description("Always alert")]
        ALWAYS_Alert,
        [Description("Always warning")]
        ALWAYS_Warning,
        [Description("Always evacuate")]
        ALWAYS_Evacuate,
        [Description("Always multiple evacuate")]
        ALWAYS_MultipleEvacuate,
        [Description("Immediately")]
        IMMEDIATELY,

        /// <summary>
        /// CUSTOM is 0, lying between the negative special settings and the duration block, and it
        /// is also the default of an unassigned TimeElement.
        /// </summary>
        [Description("CustomValue")]
        CUSTOM = 0,

        /// <summary>
        /// Durations start one above MEMORY, which is 1000000: MS_10 is 1000001, MS_50 is 1000002,
        /// and the values rise in duration order up to DAY_7 at 1000057.
        /// </summary>
        [Description("AlarmMemory")]
        MEMORY = 1000000,
        [Description("10 ms")]
        MS_10,
        [Description("50 ms")]
        MS_50,
        [Description("100 ms")]
        MS_100,
        [Description("200 ms")]
        MS_200,
        [Description("250 ms")]
        MS_250,
        [Description("300 ms")]
        MS_300,
        [Description("350 ms")]
        MS_350,
        [Description("400 ms")]
        MS_400,
        [Description("500 ms")]
        MS_500,
        [Description("750 ms")]
        MS_750,
        [Description("SEC_1")]
        SEC_1,
        [Description("SEC_1_MS_500")]
        SEC_1_MS_500,
        [Description("SEC_2")]
        SEC_2,
        [Description("SEC_3")]
        SEC_3,
        [Description("SEC_5")]
        SEC_5,
        [Description("SEC_7")]
        SEC_7,
        [Description("SEC_10")]
        SEC_10,
        [Description("SEC_15")]
        SEC_15,
        [Description("SEC_20")]
        SEC_20,
        [Description("SEC_30")]
        SEC_30,
        [Description("SEC_45")]
        SEC_45,
        [Description("MIN_1")]
        MIN_1,
        [Description("MIN_1_SEC_10")]
        MIN_1_SEC_10,
        [Description("MIN_1_SEC_30")]
        MIN_1_SEC_30,
        [Description("MIN_2")]
        MIN_2,
        [Description("MIN_2_SEC_30")]
        MIN_2_SEC_30,
        [Description("MIN_3")]
        MIN_3,
        [Description("MIN_4")]
        MIN_4,
        [Description("MIN_5")]
        MIN_5,
        [Description("MIN_10")]
        MIN_10,
        [Description("MIN_15")]
        MIN_15,
        [Description("MIN_20")]
        MIN_20,
        [Description("MIN_30")]
        MIN_30,
        [Description("MIN_45")]
        MIN_45,
        [Description("HOUR_1")]
        HOUR_1,
        [Description("HOUR_1_MIN_30")]
        HOUR_1_MIN_30,
        [Description("HOUR_2")]
        HOUR_2,
        [Description("HOUR_3")]
        HOUR_3,
        [Description("HOUR_4")]
        HOUR_4,
        [Description("HOUR_5")]
        HOUR_5,
        [Description("HOUR_6")]
        HOUR_6,
        [Description("HOUR_7")]
        HOUR_7,
        [Description("HOUR_8")]
        HOUR_8,
        [Description("HOUR_10")]
        HOUR_10,
        [Description("HOUR_12")]
        HOUR_12,
        [Description("HOUR_15")]
        HOUR_15,
        [Description("HOUR_16")]
        HOUR_16,
        [Description("HOUR_18")]
        HOUR_18,
        [Description("HOUR_23")]
        HOUR_23,
        [Description("HOUR_24")]
        HOUR_24,
        [Description("DAY_1")]
        DAY_1,
        [Description("DAY_2")]
        DAY_2,
        [Description("DAY_3")]
        DAY_3,
        [Description("DAY_4")]
        DAY_4,
        [Description("DAY_5")]
        DAY_5,
        [Description("DAY_6")]
        DAY_6,
        [Description("DAY_7")]
        DAY_7,
        /// <summary>
        /// Members from here on are appended after DAY_7, so MS_20 is 1000058. From this point
        /// numeric order no longer matches duration order; for example, MS_20 is numerically larger
        /// than DAY_7.
        /// </summary>
        [Description("20 ms")]
        MS_20,
        [Description("600 ms")]
        MS_600,
        [Description("700 ms")]
        MS_700,
        [Description("Sec 4")]
        SEC_4,
        [Description("Sec 6")]
        SEC_6,
        [Description("Sec 8")]
        SEC_8,
        [Description("Sec 9")]
        SEC_9,
        [Description("Sec 11")]
        SEC_11,
        [Description("Sec 12")]
        SEC_12,
        [Description("Sec 17")]
        SEC_17,
        [Description("Sec 19")]
        SEC_19,
        [Description("Sec 40")]
        SEC_40,
        [Description("Sec 50")]
        SEC_50,
        [Description("Min 1 sec 20")]
        MIN_1_SEC_20,
        [Description("Min 1 sec 40")]
        MIN_1_SEC_40,
        [Description("Min 6")]
        MIN_6,
        [Description("Min 7")]
        MIN_7,
        [Description("Min 8")]
        MIN_8,
        [Description("Min 13")]
        MIN_13,
        [Description("Min 25")]
        MIN_25,
        [Description("Min 40")]
        MIN_40,
        [Description("Hour 9")]
        HOUR_9,
        [Description("Hour 11")]
        HOUR_11,
        [Description("Hour 13")]
        HOUR_13,
        [Description("Hour 36")]
        HOUR_36,
        [Description("Day 14")]
        DAY_14,
        /// <summary>
        /// DAY_28 is the last member, at 1000084; a duration added after it gets 1000085 without
        /// shifting any existing value.
        /// </summary>
        [Description("Day 28")]
        DAY_28
    }
}
