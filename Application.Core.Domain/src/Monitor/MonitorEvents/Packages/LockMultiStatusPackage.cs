/*
 * Turns a lock package's data bytes into one flag per input, sized by MaxInputs and printed by
 * ToString as a row of 1s and 0s.
 */
using System.IO;
using System.Linq;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class LockMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.Lock; }
        }

        public bool[] DevicesLocked { get; private set; }

        public LockMultiStatusPackage(MultiStatusMonitorEvent eventCaller) : base(eventCaller)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            var count = (ulong)MaxInputs;
            var maskData = Functions.BytesToValue(Data);
            DevicesLocked = new bool[count];

            ulong i = 0;
            // With 8 or more data bytes the mask starts at 1, so data value 5 with MaxInputs 3
            // gives true, false, true. With fewer bytes the same value gives false, true, false,
            // because bit 0 is skipped.
            var mask = InputOffset;
            while (i < count)
            {
                DevicesLocked[i] = (maskData & mask) != 0;
                i += 1;
                mask = mask * 2;
            }
        }

        public override string ToString()
        {
            var x = string.Join(" ", DevicesLocked.Select(d => d ? 1 : 0));
            return string.Format("{0} [{1}]", Type, x);
        }
    }
}
