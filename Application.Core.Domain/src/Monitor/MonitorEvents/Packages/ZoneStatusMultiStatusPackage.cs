/*
 * Decodes one zone's status record from a multi-status stream: a length byte, eight single-byte
 * fields, two 32-bit values and a variable-length text tail. The option and status bytes are
 * wrapped in ZoneStatusZoneOptions and ZoneStatusZoneByte. DeviceSupportedProperties decides both
 * which zone number is kept and how it is displayed.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Utils;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ZoneStatusMultiStatusPackage : MultiStatusPackage
    {
        private int _extraDataLength;
        private readonly int _packageIndex;

        public override MultiStatusPackageType Type => MultiStatusPackageType.ZoneStatus;

        public byte ZoneNumber { get; set; }
        public ZoneStatusZoneMode ZoneMode { get; private set; }
        public InputResponseType ZoneType { get; private set; }
        public bool[] ZonePartitions { get; private set; }
        public ZoneStatusZoneOptions ZoneOptions { get; private set; }
        public byte DatabaseIndex { get; private set; }
        public byte SignalStrength { get; private set; }
        public ZoneStatusZoneByte Status { get; private set; }
        public uint SerialNumber { get; private set; }
        public string SerialToString => 
            Functions.WirelessDeviceSerialNumberToString(SerialNumber, false);
        public uint SecondsFromLastUpdate { get; private set; }
        public string ExtraData { get; private set; }
        /// <summary>
        /// With A1D8LineNumbers the number is formatted by ToA1A8Standard; otherwise it is shown
        /// one-based, so zone 0 reads "1".
        /// </summary>
        public string ZoneDisplayNumber => Support != null && Support.A1D8LineNumbers ?
            ZoneNumber.ToA1A8Standard() : (ZoneNumber + 1).ToString();

        public DeviceSupportedProperties Support { get; set; }

        public ZoneStatusMultiStatusPackage(MultiStatusMonitorEvent eventCaller, 
            DeviceSupportedProperties support, int packageIndex) : base(eventCaller)
        {
            Support = support;
            _packageIndex = packageIndex;
        }

        /// <summary>
        /// base.Deserialize is not called here; this method reads the length byte and every field
        /// itself, so the field order must match the record byte for byte.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            DataLength = reader.ReadByte();
            // The fixed fields after the length byte take 16 bytes: eight single bytes plus two
            // 4-byte values. The rest is extra text, so a length of 20 leaves 4 bytes. A length
            // under 16 gives a negative count, and ReadBytes then throws
            // ArgumentOutOfRangeException.
            _extraDataLength = DataLength - 16;

            ZoneNumber = reader.ReadByte();

            // The zone byte read above is replaced by the package's position when the device
            // numbers zones by index. It is still read so that the fields after it stay aligned.
            if (Support != null && Support.ZoneStatusUseIndexAsZoneNumber)
            {
                ZoneNumber = (byte)_packageIndex;
            }

            ZoneMode = (ZoneStatusZoneMode)reader.ReadByte();
            ZoneType = (InputResponseType)reader.ReadByte();
            var zonePartitions = reader.ReadByte();
            var maxPartitions = MaxPartitions;
            ZonePartitions = new bool[maxPartitions];
            // Only the eight bits of one byte are available, so partitions past index 7 are always
            // false. Example: 0x03 marks partitions 0 and 1.
            for (var i = 0; i < maxPartitions; i++)
            {
                var mask = (int)Math.Pow(2, i);
                ZonePartitions[i] = (zonePartitions & mask) != 0;
            }

            var zoneOptions = reader.ReadByte();
            ZoneOptions = new ZoneStatusZoneOptions(zoneOptions);

            DatabaseIndex = reader.ReadByte();

            SignalStrength = reader.ReadByte();
            var zoneByte = reader.ReadByte();
            Status = new ZoneStatusZoneByte(zoneByte);

            // BinaryReader reads both 32-bit values little-endian.
            SerialNumber = reader.ReadUInt32();
            SecondsFromLastUpdate = reader.ReadUInt32();

            var extraDataBytes = reader.ReadBytes(_extraDataLength);
            ExtraData = Encoding.UTF8.GetString(extraDataBytes);
        }

        public override string ToString()
        {
            var zonePartitions = string.Join(" ", ZonePartitions.Select(p => p ? "1" : "0"));
            // The zone is always printed one-based with two digits, for example zone 0 as "Zone
            // 01", regardless of Support.
            return $"{Type} Zone {ZoneNumber + 1:D2} {ZoneMode,10}, {ZoneType,-18} " +
                $"Partitions: [{zonePartitions}], Serial: {SerialToString}\t{ZoneOptions}\t{Status}, " +
                $"ExtraData: {ExtraData}";
        }
    }
}
