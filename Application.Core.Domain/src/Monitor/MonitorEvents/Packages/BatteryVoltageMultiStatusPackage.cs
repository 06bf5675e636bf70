/*
 * Reads a battery voltage package: the base reads the raw data bytes, and Deserialize combines
 * them into one number and divides it by 1000.
 */
using System;
using System.IO;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class BatteryVoltageMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.BatteryVoltage; }
        }

        public double Value { get; private set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            Value = Functions.BytesToValue(Data);
            // The division is done in double, so a raw value of 13800 becomes 13.8 and a raw value
            // of 5 becomes 0.005.
            Value /= 1000;
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", Type, Value);
        }
    }
}
