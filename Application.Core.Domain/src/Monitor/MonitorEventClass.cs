/*
 * Monitor event classes with explicit codes from -1 to 56. Members that have a Description use a
 * MonitorEvent_Category_ text, and the rest have none.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// Unknown is -1, so the zero default is Event.
    /// </summary>
    public enum MonitorEventClass
    {
        Unknown = -1,
        [Description("MonitorEvent_Category_Event")]
        Event = 0,
        DebugString = 1,
        String = 2,
        Status = 3,
        ReportVoice = 4,
        [Description("MonitorEvent_Category_ReportGprs")]
        ReportGprs = 5,
        [Description("MonitorEvent_Category_ReportSms")]
        ReportSms = 6,
        [Description("MonitorEvent_Category_Communication")]
        Communication = 7,
        [Description("MonitorEvent_Category_Sms")]
        Sms = 8,
        [Description("MonitorEvent_Category_Gprs")]
        Gprs = 9,
        [Description("MonitorEvent_Category_CmdArgs")]
        CmdArgs = 10,
        [Description("MonitorEvent_Category_ModemResponse")]
        ModemResponse = 11,
        MultiString = 12,
        [Description("MonitorEvent_Category_State")]
        State = 13,
        Desc = 14,
        DebugMultistring = 15,
        /// <summary>
        /// Each Ex member is its base class code plus 16, e.g. String 2 and StringEx 18, Sms 8 and
        /// SmsEx 24, DebugMultistring 15 and DebugMultistringEx 31; EventInfoEx 16 pairs with Event
        /// 0.
        /// </summary>
        EventInfoEx = 16,
        DebugStringEx = 17,
        StringEx = 18,
        StatusEx = 19,
        EventReportVoiceEx = 20,
        ReportGprsEx = 21,
        ReportSmsEx = 22,
        CommunicationEx = 23,
        SmsEx = 24,
        GprsEx = 25,
        CmdArgsEx = 26,
        ModemResponseEx = 27,
        MultiStringEx = 28,
        StateEx = 29,
        DescEx = 30,
        DebugMultistringEx = 31,
        /// <summary>
        /// Code 33 has no member, so the values jump from 32 to 34.
        /// </summary>
        [Description("MonitorEvent_Category_EventFromWirelessDevice")]
        WirelessInputEvent = 32,
        [Description("MonitorEvent_Category_ReportEth")]
        ReportEth = 34,
        [Description("MonitorEvent_Category_Eth")]
        Eth = 35,
        MultiStatus = 36,
        [Description("MonitorEvent_Category_ReportWifi")]
        ReportWifi = 37,
        [Description("MonitorEvent_Category_Wifi")]
        WiFi = 38,
        /// <summary>
        /// NULL is an ordinary member with code 39, not a null value; from here to 56 no member has
        /// a Description.
        /// </summary>
        NULL = 39,
        Report = 40,
        ReportDTMF = 41,
        ModemRequest = 42,
        SystemBell = 43,
        DisarmedFire = 44,
        DisarmedAmbulance = 45,
        DisarmedPanic = 46,
        PartitionTroublePresent = 47,
        GeneralTroubleRestoral = 48,
        Telephone = 49,
        AcTrouble = 50,
        GsmTrouble = 51,
        LowBattery = 52,
        SensorTrouble = 53,
        BPlusTrouble = 54,
        BMinusTrouble = 55,
        Tamper = 56
    };
}
