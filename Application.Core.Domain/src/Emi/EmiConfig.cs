/*
 * Holds the parsed parts of a configuration image: header strings, extra data with users,
 * smart-device bytes, the XML and JSON configurations, the additional data block, a CRC value, the
 * decoded Config and the plain memory map bytes. The device type and the version lookup are
 * derived from Config and the XML configuration, so they return None or null until those parts are
 * set. EmiConfigHeader reads and writes its four strings through BinaryReader and BinaryWriter in
 * one fixed order.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Json;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Users;
using System.Collections.Generic;

namespace Application.Core.Domain.Emi
{
    public class EmiConfig
    {
        public int Size { get; set; }
        public EmiConfigHeader Header { get; set; }
        public EmiConfigExtraData ExtraData { get; set; }
        public EmiAdditionalData AdditionalData { get; set; }
        public uint Crc32 { get; set; }
        public Config Config { get; set; }
        public DeviceType DeviceType => Config?.DeviceType ?? DeviceType.None;

        public string GetVersion(string key)
        {
            // Returns null when ExtraData or its XmlConfiguration is missing; otherwise
            // XmlConfiguration.GetVersion does the lookup.
            return ExtraData?.XmlConfiguration?.GetVersion(key);
        }

        public byte[] MemoryMapPlain { get; set; }
    }

    public class EmiConfigExtraData
    {
        public readonly byte ZeroValue = 0x0;

        public byte[] UserDataBytes { get; set; }
        public ICollection<User> Users { get; set; }
        public byte[] SmartDevicesDataBytes { get; set; }
        public int XmlConfigurationLength { get; set; }
        public XmlConfiguration XmlConfiguration { get; set; }
        public int JsonConfigurationLength { get; set; }
        public JsonConfiguration JsonConfiguration { get; set; }
    }

    public class EmiConfigHeader : ISerializable
    {
        public string Version { get; set; }
        public string Type { get; set; }
        public string SerialNumber { get; set; }
        public string Firmware { get; set; }

        /// <summary>
        /// Must read in the same order that Serialize writes, because each string is
        /// length-prefixed and the fields carry no names.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            Version = reader.ReadString();
            Type = reader.ReadString();
            SerialNumber = reader.ReadString();
            Firmware = reader.ReadString();
        }

        public void Serialize(System.IO.BinaryWriter writer)
        {
            // BinaryWriter.Write(string) throws ArgumentNullException on null, so all four
            // properties must be set before serializing.
            writer.Write(Version);
            writer.Write(Type);
            writer.Write(SerialNumber);
            writer.Write(Firmware);
        }
    }
}
