/*
 * Base for device models. Each model supplies its name, serial range, radio band, type and
 * supported panels. This class adds text forms of the serial number, equality by serial number,
 * and a copy that also takes over model-specific settings through IExtendedCloneable.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Device;

namespace Application.Core.Domain.WirelessDevices
{
    public abstract class WirelessDevice : WirelessDeviceBase, ICloneable
    {
        public abstract string NameShortcut { get; }

        public abstract string Name { get; }

        public abstract uint SerialNumberMin { get; }

        public abstract uint SerialNumberMax { get; }

        public abstract WirelessDeviceType Type { get; }

        public abstract RadioType RadioType { get; }

        public abstract ICollection<DeviceType> AvailableDevices { get; }

        public virtual string IconResourceName
        {
            get { return "NoneImage"; }
        }

        public override string ToString()
        {
            return NameShortcut + ": " + Name;
        }

        public string TypeAndSerialNumber
        {
            get { return NameShortcut + " " + Utils.Functions.WirelessDeviceSerialNumberToString(SerialNumber, false); }
        }

        public string SerialNumberReadable
        {
            get { return Utils.Functions.WirelessDeviceSerialNumberToString(SerialNumber, false); }
        }

        public string SerialNumberReadableHex
        {
            get { return Utils.Functions.WirelessDeviceSerialNumberToString(SerialNumber, true); }
        }

        public override bool Equals(object obj)
        {
            // Only SerialNumber is compared, so two devices of different models with the same
            // serial are equal.
            var other = obj as WirelessDevice;

            if (other == null)
                return false;

            return SerialNumber == other.SerialNumber;
        }

        public object Clone()
        {
            // The concrete type needs a public parameterless constructor. The new instance's own
            // counter is then replaced by a separate copy, so the clone and the original never
            // share one.
            WirelessDevice clone = Activator.CreateInstance(GetType()) as WirelessDevice;
            clone.KeeloqCounter = new KeeloqCounter
            {
                Sync = KeeloqCounter.Sync,
                Resync = KeeloqCounter.Resync
            };
            clone.Number = Number;
            clone.SerialNumber = SerialNumber;

            // Runs last, after the base fields are set, so a model's ExtendedClone copies its
            // extra settings from this original into the clone.
            var cloneX = clone as IExtendedCloneable;
            if (cloneX != null)
                cloneX.ExtendedClone(this);
            return clone;
        }
    }
}
