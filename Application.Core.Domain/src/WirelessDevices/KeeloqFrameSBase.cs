/*
 * Decoded radio frame that can be read from a binary stream but not written back; subclasses
 * choose how many bits of Fixed form the serial number.
 */
using System;
using System.IO;

namespace Application.Core.Domain.WirelessDevices
{
    public abstract class KeeloqFrameSBase : ISerializable
    {
        public abstract uint SerialNumber { get; }
        public uint Encrypted { get; set; }
        public uint Decrypted { get; set; }
        public uint Fixed { get; set; }
        public byte Status { get; set; }

        /// <summary>
        /// Low 16 bits of Decrypted: a Decrypted of 0x0012ABCD gives 0xABCD.
        /// </summary>
        public ushort Sync
        {
            get { return (ushort)(Decrypted & 0xFFFF); }
        }

        public ushort ReSync
        {
            get { return (ushort)(Decrypted & 0xFFFF); }
        }

        public void Deserialize(BinaryReader reader)
        {
            // Stream order is Encrypted, Decrypted, Fixed, Status, which makes 13 bytes per frame.
            Encrypted = reader.ReadUInt32();
            Decrypted = reader.ReadUInt32();
            Fixed = reader.ReadUInt32();
            Status = reader.ReadByte();
        }

        public void Serialize(BinaryWriter writer)
        {
            throw new NotSupportedException();
        }
    }
}
