/*
 * Decodes a partition-status package into one PartitionState per partition, MaxPartitions entries
 * in all. After the base class reads the package, the data bytes become a single value holding
 * four bits per partition, lowest nibble first. For transmitter devices each nibble only
 * distinguishes armed from disarmed.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Partitions;
using Application.Core.Utils;
using System;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class PartitionStatusMultiStatusPackage : MultiStatusPackage
    {
        private readonly IDevice _device;
        public override MultiStatusPackageType Type => MultiStatusPackageType.PartitionStatus;

        public PartitionState[] Partitions { get; private set; }

        public PartitionStatusMultiStatusPackage(MultiStatusMonitorEvent eventCaller, IDevice device) : base(eventCaller)
        {
            _device = device;
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var partCount = (ulong)MaxPartitions;

            var bytesPartitions = Functions.BytesToValue(Data);

            Partitions = new PartitionState[partCount];
            ulong p = 0;
            // All 64 bits are kept, so up to 16 partitions can carry a non-zero nibble.
            var partitions = (ulong)bytesPartitions;
            while (p < partCount)
            {
                // On an ITransmitterDevice any non-zero nibble becomes ArmAway and zero becomes
                // Disarmed; otherwise the nibble is cast straight to PartitionState. Example: the
                // value 0x21 gives partition 0 from nibble 1 and partition 1 from nibble 2.
                PartitionState ps = _device is ITransmitterDevice ? 
                    ((partitions & 0xF) != 0 ? PartitionState.ArmAway : PartitionState.Disarmed) : 
                    (PartitionState)(partitions & 0xF);
                Partitions[p] = ps;
                p++;
                // After 16 shifts the value is zero, so any further partitions read nibble 0.
                partitions >>= 4;
            }

        }

        public override string ToString()
        {
            var partitions = string.Join(" ", Partitions.Select(p => p.ToString()));
            return $"{Type} [{partitions}]";
        }
    }
}
