/*
 * Lists the ways a device can be reached; each value except None carries a Description whose text
 * matches its member name.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Connection
{
    public enum ConnectionType
    {
        [Description("SpProg")]
        SpProg,
        [Description("GdProg")]
        GdProg,
        [Description("MiniProg")]
        MiniProg,
        [Description("OsmServer")]
        OsmServer,
        [Description("LxProg")]
        LxProg,
        [Description("Modem")]
        Modem,
        None
    }
}
