/*
 * Write packet named W; all its other behaviour comes from SnapPacketBaseWrite.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_W : SnapPacketBaseWrite
    {
        public override string Name => "W";
    }
}
