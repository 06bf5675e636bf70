/*
 * Turns an output alarm package's data bytes into one flag per output, with as many entries as
 * MaxOutputs.
 */
using System.IO;
using System.Linq;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class OutputAlarmsMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.OutputsAlarms; }
        }

        public bool[] OutputsAlarmed { get; private set; }

        public OutputAlarmsMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            var count = (ulong)MaxOutputs;
            var maskData = Functions.BytesToValue(Data);
            OutputsAlarmed = new bool[count];

            // Unlike the input packages, the start mask here is always 2, whatever the data
            // length. Example: data value 10 with MaxOutputs 3 tests masks 2, 4 and 8, giving
            // true, false, true.
            ulong i = 0;
            var mask = (ulong)2; //Las Salidas arrancan del 1, no 0, por eso empieza en 2
            while (i < count)
            {
                OutputsAlarmed[i] = (maskData & mask) != 0;
                i += 1;
                mask = mask * 2;
            }
        }

        public override string ToString()
        {
            var x = string.Join(" ", OutputsAlarmed.Select(d => d ? 1 : 0));
            return string.Format("{0} [{1}]", Type, x);
        }
    }
}
