using System.ComponentModel;
using Application.Core.Utils.Attributes;

namespace Application.Core.Domain.Connection
{
    /// <summary>
    /// The second attribute holds the short code used for each type; CP is shown as "TALROLOR" but coded
    /// "cp".
    /// </summary>
    public enum OsmDeviceType
    {
        [Description("None")]
        [OsmDeviceTypeAttribute("none")]
        None,
        [Description("LX/EPX")]
        [OsmDeviceTypeAttribute("lx")]
        LX,
        [Description("AG")]
        [OsmDeviceTypeAttribute("ag")]
        AG,
        [Description("AT")]
        [OsmDeviceTypeAttribute("at")]
        AT,
        [Description("TALROLOR")]
        [OsmDeviceTypeAttribute("cp")]
        CP,
        [Description("KCS")]
        [OsmDeviceTypeAttribute("kcs")]
        KCS,
        [Description("OGI")]
        [OsmDeviceTypeAttribute("ogi")]
        Ogi,
        [Description("HORN")]
        [OsmDeviceTypeAttribute("horn")]
        Horn,
    }
}
