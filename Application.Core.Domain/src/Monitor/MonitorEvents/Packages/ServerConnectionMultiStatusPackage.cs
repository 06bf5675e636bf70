/*
 * Reduces a server-connection package to a connected or disconnected state.
 */
using Application.Core.Utils;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ServerConnectionMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type => MultiStatusPackageType.ServerConn;

        public ServerStatusType ConnectionStatus { get; set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var statusBytes = Functions.BytesToValue(Data);
            // Any non-zero value counts as Connected, so 0x01 and 0xFF are treated alike; only
            // zero means Disconnected.
            ConnectionStatus = statusBytes == 0 ? ServerStatusType.Disconnected : ServerStatusType.Connected;
        }

        public override string ToString()
        {
            return $"{Type} {ConnectionStatus}";
        }
    }
}
