/*
 * Decodes a used-outputs package into one flag per wired output, MaxWiredOutputs entries in all.
 */
using Application.Core.Utils;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class UsedOutputsMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type => MultiStatusPackageType.UsedOutputs;

        public bool[] Outputs { get; private set; }

        public UsedOutputsMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var outputsCount = (ulong)MaxWiredOutputs;

            var outputsBytes = Functions.BytesToValue(Data);

            Outputs = new bool[outputsCount];
            ulong i = 0;
            // Starts at bit 1, so bit 0 is never read and output i maps to bit i+1. Example: the
            // value 0x06 marks outputs 0 and 1 as used.
            var mask = 0x02UL;
            while (i < outputsCount)
            {
                var dataOut = (outputsBytes & mask) != 0;

                Outputs[i] = dataOut;

                i++;
                mask *= 2;
            }

        }

        public override string ToString()
        {
            var outputs = string.Join(" ", Outputs.Select(o => o ? 1 : 0));
            return $"{Type} [{outputs}]";
        }
    }
}
