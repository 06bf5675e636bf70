/*
 * Reporting channel kinds numbered 0 to 6 by position; unlike the rest, PstnModem and
 * DedicatedModem have no Description.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Monitoring
{
    public enum ChannelType
    {
        [Description("SMS")]
        Sms,
        [Description("CellularNetwork")]
        CellularNetwork,
        [Description("Wifi")]
        Wifi,
        [Description("Ethernet")]
        Ethernet,
        PstnModem,
        DedicatedModem,
        [Description("BackupSms")]
        BackupSms,
    }
}
