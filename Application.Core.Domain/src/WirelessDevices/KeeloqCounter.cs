/*
 * Holds two 16-bit counter values and writes or reads them as two consecutive little-endian
 * unsigned 16-bit values, Sync first, then Resync.
 */
using System.IO;

namespace Application.Core.Domain.WirelessDevices
{
    public class KeeloqCounter : ISerializable
    {
        public ushort Sync { get; set; }
        public ushort Resync { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            Sync = reader.ReadUInt16();
            Resync = reader.ReadUInt16();
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Sync);
            writer.Write(Resync);
        }
    }
}
