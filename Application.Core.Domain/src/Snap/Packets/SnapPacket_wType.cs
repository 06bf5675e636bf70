/*
 * Packet operation codes, each given as a single-byte value.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public enum SnapPacket_wType
    {
        Read = 0x72,
        Write = 0x77,
        Clear = 0x66,
        Save = 0x73,
        RunScene = 0x78,
        GetInfo = 0x69,
    }
}
