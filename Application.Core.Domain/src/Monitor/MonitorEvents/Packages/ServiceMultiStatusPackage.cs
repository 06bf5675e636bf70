/*
 * Decodes a service-status package into one flag per input, MaxInputs entries in all, by testing
 * single bits of the data value.
 */
using Application.Core.Utils;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ServiceMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type => MultiStatusPackageType.Service;

        public bool[] DevicesService { get; private set; }

        public ServiceMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var maxInputs = (ulong)MaxInputs;

            var statusBytes = Functions.BytesToValue(Data);

            DevicesService = new bool[maxInputs];
            ulong i = 0;
            // The mask starts at InputOffset and doubles each step, so input i tests InputOffset
            // shifted left by i. Bits below InputOffset are never read.
            var mask = InputOffset;
            while (i < maxInputs)
            {
                var dataIn = (statusBytes & mask) != 0;

                DevicesService[i] = dataIn;
                i++;
                mask *= 2;
            }

        }

        public override string ToString()
        {
            // Flags print as a space-separated run of 1 and 0 in input order.
            var outputs = string.Join(" ", DevicesService.Select(d => d ? 1 : 0));
            return $"{Type} [{outputs}]";
        }
    }
}
