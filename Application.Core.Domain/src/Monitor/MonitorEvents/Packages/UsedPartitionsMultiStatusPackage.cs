/*
 * Decodes a used-partitions package into one flag per partition, MaxPartitions entries in all.
 */
using Application.Core.Utils;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class UsedPartitionsMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type => MultiStatusPackageType.UsedPartitions;

        public bool[] Partitions { get; private set; }

        public UsedPartitionsMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var partitionsCount = (ulong)MaxPartitions;

            var partitionsBytes = Functions.BytesToValue(Data);

            Partitions = new bool[partitionsCount];
            ulong i = 0;
            // Starts at bit 0, so partition i maps directly to bit i. Example: the value 0x05
            // marks partitions 0 and 2 as used.
            var mask = 0x01UL;
            while (i < partitionsCount)
            {
                var usedPart = (partitionsBytes & mask) != 0;

                Partitions[i] = usedPart;

                i++;
                mask *= 2;
            }

        }

        public override string ToString()
        {
            var partitions = string.Join(" ", Partitions.Select(p => p ? 1 : 0));
            return $"{Type} [{partitions}]";
        }
    }
}
