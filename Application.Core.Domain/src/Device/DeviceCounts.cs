/*
 * Capacity figures for a device model, such as inputs, outputs, partitions, users and SMS limits.
 * Most are settable, while a few totals are computed from them on each read.
 */
using Application.Core.Domain.Partitions;

namespace Application.Core.Domain.Device
{
    public class DeviceCounts
    {
        public int WiredInputs { get; set; }
        public int WirelessKeypads { get; set; }
        public int WiredOutputs { get; set; }
        public int Partitions { get; set; }
        public int Users { get; set; }
        public int SmsForwards { get; set; }
        public int SmsNotifications { get; set; }
        public int SmsMessagesTotal { get; set; }
        public int AuthorizedSmsPhoneNumbers { get; set; }
        public int SmartDevices { get; set; }

        /// <summary>
        /// Zones and Outputs add the wired and wireless figures. For example, Lx20B sets 5 wired
        /// inputs and no wireless inputs, so Zones is 5.
        /// </summary>
        public int Zones => WiredInputs + WirelessInputs;

        public int Outputs => WiredOutputs + WirelessOutputs;

        public int WirelessInputs { get; set; }
        public int WirelessInputsDetectorsPircam { get; set; }
        public int WirelessOutputs { get; set; }
        public int RemoteControllers { get; set; }
        public int SmartTags { get; set; }
        public int WiredKeypads { get; set; }
        /// <summary>
        /// ExternalInputs is not part of Zones.
        /// </summary>
        public int ExternalInputs { get; set; }
        public int SmsCustomMessageLength { get; set; }
        public int SmsStatusMessagesTotal { get; set; }
        public int Rules { get; set; }
        public int SmartHomeSectors { get; set; }
        public int SmartHomeTestSectors { get; set; }
        /// <summary>
        /// Computed on each read: 16 sectors with 2 test sectors gives 14.
        /// </summary>
        public int SmartHomeAvailableSectors => SmartHomeSectors - SmartHomeTestSectors;
    }
}
