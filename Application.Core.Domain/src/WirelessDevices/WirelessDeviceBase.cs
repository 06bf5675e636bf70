/*
 * Core data of every device: number, serial number and counter. In binary these are stored as
 * Number, SerialNumber, then Sync and Resync, 12 bytes in all.
 */
using System.IO;
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices
{
    public abstract class WirelessDeviceBase : ISerializable
    {
        public uint Number { get; set; }

        public uint SerialNumber { get; set; }

        public KeeloqCounter KeeloqCounter { get; set; }

        protected WirelessDeviceBase()
		{
            // Created here so Deserialize can fill it without a null check.
            KeeloqCounter = new KeeloqCounter();
		}

        public abstract XmlWirelessDeviceBase GetXmlWirelessDevice();

        public virtual void Deserialize(BinaryReader reader)
        {
            Number = reader.ReadUInt32();
            SerialNumber = reader.ReadUInt32();
            KeeloqCounter.Deserialize(reader);
        }

        public virtual void Serialize(BinaryWriter writer)
        {
            // Must write in the same order that Deserialize reads.
            writer.Write(Number);
            writer.Write(SerialNumber);
            KeeloqCounter.Serialize(writer);
        }
    }
}
