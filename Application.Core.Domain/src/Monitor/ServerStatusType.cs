/*
 * Server connection state; Disconnected is 0 and therefore the default.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Monitor
{
    public enum ServerStatusType
    {
        [Description("Disconnected")]
        Disconnected,
        [Description("Connected")]
        Connected
    };
}
