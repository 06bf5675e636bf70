/*
 * Reporting protocols with explicit codes 0, 3 and 4; codes 1 and 2 have no member.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Device
{
    public enum ProtocolType
    {
        [Description("ContactID")]
        ContactID,
        [Description("SIA")]
        SIA = 3,
        [Description("Modem")]
        Modem = 4,
    }
}
