/*
 * Reads an AC voltage package: the base reads the raw data bytes, and Deserialize turns them into
 * one number divided by 1000.
 */
using System;
using System.IO;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ACVoltageMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.ACVoltage; }
        }

        public double Value { get; private set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            Value = Functions.BytesToValue(Data);
            // The division is done in double, so a raw value of 12345 becomes 12.345 and a raw
            // value of 230000 becomes 230.
            Value /= 1000;
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", Type, Value);
        }
    }
}
