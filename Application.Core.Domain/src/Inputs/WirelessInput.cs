/*
 * Wireless input: Input's shared settings plus a paired WirelessDevice and three radio options.
 * Equals checks the wireless fields first and then defers to Input.Equals for the partitions and
 * shared settings. Clone deep-copies the device and the sections. WirelessKeypad derives from this
 * class and overrides Clone.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Wireless zone input: the shared TALROLOR settings plus the paired device and radio-specific
    /// options.
    /// </summary>
    public class WirelessInput : Input, IWirelessInput
    {
        /// <summary>
        /// Must be set, because Equals and Clone call methods on it directly.
        /// </summary>
        public WirelessDevice WirelessDevice { get; set; }

        #region IWirelessInput
        public bool SignalAlarmWithLED { get; set; }

        public bool VeryFrequentAlarms { get; set; }

        public int ExternalWiredDetector { get; set; }
        #endregion

        public override bool Equals(object obj)
        {
            // Only WirelessInput and its subclasses, such as WirelessKeypad, match. A wired input
            // never equals a wireless one from this side, although Input.Equals called on the
            // wired side can accept it.
            var i = obj as WirelessInput;
            if (i == null)
            {
                return false;
            }

            if (!WirelessDevice.Equals(i.WirelessDevice) ||
                SignalAlarmWithLED != i.SignalAlarmWithLED ||
                VeryFrequentAlarms != i.VeryFrequentAlarms ||
                ExternalWiredDetector != i.ExternalWiredDetector)
            {
                return false;
            }

            // Passes the same obj, so Input.Equals checks the partitions and the shared scalar
            // settings.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ICloned
        public override object Clone()
        {
            // Every property is copied. The device and each SnapL section get their own clones,
            // and the partitions get a new dictionary.
            var i = (IWirelessInput)this;
            return new WirelessInput()
            {
                Delay = i.Delay,
                Id = i.Id,
                InterlockingDisruptions = i.InterlockingDisruptions,
                IsAlarmAfterTimeForExit = i.IsAlarmAfterTimeForExit,
                IsChime = i.IsChime,
                IsIgnoreDuringArming = i.IsIgnoreDuringArming,
                IsInterlocking = i.IsInterlocking,
                IsInterlockingAfterTimeForExit = i.IsInterlockingAfterTimeForExit,
                IsInterlockingPermanent = i.IsInterlockingPermanent,
                Mode= i.Mode,
                Name = Functions.StringClone(i.Name),
                ResponseType = i.ResponseType,
                Sensitivity = i.Sensitivity,
                WirelessDevice = i.WirelessDevice.Clone() as WirelessDevice,
                Partitions = new Dictionary<short, bool>(i.Partitions),
                SignalAlarmWithLED = i.SignalAlarmWithLED,
                SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList(),
                VeryFrequentAlarms = VeryFrequentAlarms,
                ExternalWiredDetector =  ExternalWiredDetector
            };
        }
        #endregion
    }
}
