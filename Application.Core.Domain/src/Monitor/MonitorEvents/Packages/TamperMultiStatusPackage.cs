/*
 * Decodes a tamper package into one flag per input, MaxInputs entries, each taken from one bit of
 * the data value.
 */
using Application.Core.Utils;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class TamperMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type => MultiStatusPackageType.Tamper;
        public bool[] DevicesTampered { get; private set; }

        public TamperMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var maxInputs = (ulong)MaxInputs;

			var statusBytes = Functions.BytesToValue(Data);

			DevicesTampered = new bool[maxInputs];
            ulong i = 0;
            // Same bit walk as the service package: input i is set when the bit at InputOffset
            // shifted left by i is set in the value.
            var mask = InputOffset;
            while (i < maxInputs)
            {
                var dataIn = (statusBytes & mask) != 0;

                DevicesTampered[i] = dataIn;
                i++;
                mask *= 2;
            }

        }

        public override string ToString()
        {
            // Prints the type followed by 1 or 0 per input, for example "Tamper [0 1 0]".
            var outputs = string.Join(" ", DevicesTampered.Select(d => d ? 1 : 0));
            return $"{Type} [{outputs}]";
        }
    }
}
