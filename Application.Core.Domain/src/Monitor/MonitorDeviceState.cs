/*
 * Device states with codes 0 to 12. Some Description texts add a 2 suffix (NoViolation2, Unused2,
 * Off2, On2), so they differ from the member names.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// There is no None member; the zero default is NoViolation.
    /// </summary>
    public enum MonitorDeviceState
    {
        [Description("NoViolation2")]
        NoViolation = 0,
        [Description("Violation")]
        Violation = 1,
        [Description("Lock")]
        Lock = 2,
        [Description("Tamper")]
        Tamper = 3,
        [Description("Unused2")]
        Unused = 4,
        [Description("NoInformation")]
        NoInformation = 5,
        [Description("Off2")]
        Off = 6,
        [Description("On2")]
        On = 7,
        [Description("Armed")]
        Armed = 8,
        [Description("Disarmed")]
        Disarmed = 9,
        [Description("Bridged")]
        Bridged = 10,
        [Description("Failure")]
        Failure = 11,
        [Description("NoPartition")]
        NoPartition = 12,
    }
}
