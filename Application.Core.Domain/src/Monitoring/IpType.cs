/*
 * IP address mode; Static is 0 and therefore the default.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Monitoring
{
    public enum IpType
    {
        [Description("Static")]
        Static,
        [Description("DHCP")]
        DHCP,
    };
}
