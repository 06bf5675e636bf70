/*
 * Reads a failures package and keeps its data bytes as one unsigned number, which ToString prints
 * after the type.
 */
using System;
using System.IO;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class FailuresMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.Failures; }
        }

        public uint Failures { get; private set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // If the combined value does not fit in 32 bits, the unchecked cast keeps only its low
            // 32 bits.
            Failures = (uint)Functions.BytesToValue(Data);
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", Type, Failures);
        }
    }
}
