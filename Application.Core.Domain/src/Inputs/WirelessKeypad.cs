/*
 * Wireless keypad input whose Clone yields a normalised keypad rather than a field-by-field copy.
 */
using System.Collections.Generic;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Utils;

namespace Application.Core.Domain.Inputs
{
    public class WirelessKeypad : WirelessInput, IWirelessKeypad
    {
        #region IClonedImplementation
        public override object Clone()
        {
            // Only the device, name and partitions carry over. The ID comes from the device
            // number, mode and response are forced to Wireless and Instant, and all interlocking
            // and timing options are reset to false or zero. SnapLSections stays the empty list
            // from the Input constructor, and VeryFrequentAlarms and ExternalWiredDetector keep
            // their defaults.
            var i = (IWirelessInput)this;
            return new WirelessKeypad
            {
                WirelessDevice = i.WirelessDevice.Clone() as WirelessDevice,
                Id = (short)i.WirelessDevice.Number,
                Name = Functions.StringClone(i.Name),
                Mode = InputMode.Wireless,
                ResponseType = InputResponseType.Instant,
                IsInterlocking = false,
                InterlockingDisruptions = 0,
                IsInterlockingPermanent = false,
                IsInterlockingAfterTimeForExit = false,
                Sensitivity = 0,
                Delay = 0,
                IsAlarmAfterTimeForExit = false,
                IsIgnoreDuringArming = false,
                IsChime = false,
                Partitions = new Dictionary<short, bool>(i.Partitions),
                SignalAlarmWithLED = false
            };
        }
        #endregion
    }
}
