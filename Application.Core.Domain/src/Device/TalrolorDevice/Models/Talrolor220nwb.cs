/*
 * Describes the TALROLOR220NWB with fixed counts, the shared Talrolor events file, feature flags
 * and a hardware matcher. The constructor sets everything, so all instances are alike.
 */
using System;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    /// <summary>
    /// Same counts and hardware flags as the TALROLOR200NWB. It is not marked supported.
    /// </summary>
    public class Talrolor220nwb : TalrolorDevice
    {
        public override DeviceType Type
        {
            get
            {
                return DeviceType.TALROLOR220NWB;
            }
        }

        public Talrolor220nwb()
        {
            Supported = false;

            // Has 9 wireless inputs and 9 remote controllers but no wireless outputs, so
            // capacity-based wireless-output events get a count of 1 in XmlDeviceEvents.
            Counts = new DeviceCounts()
            {
                WirelessInputs = 9,
                WiredInputs = 7,
                WiredOutputs = 3,
                Partitions = 2,
                RemoteControllers = 9,
                WirelessOutputs = 0,
                Users = 9,
                SmsForwards = 2,
                AuthorizedSmsPhoneNumbers = 5,
                SmsCustomMessageLength = 31,
                SmsNotifications = 10,
                SmsMessagesTotal = 32,
                WiredKeypads = 3,
            };

            // This model has the same flags as the TALROLOR200NWB, so the Model value decides
            // between the two: 0 goes there and 1 comes here. Hardware with ISM and a platform-C
            // module that reports another model, and not the TALROLOR230NWB layout, matches none
            // of these three models.
            Properties = new DeviceProperties()
            {
                EventsFileName = "Events_TALROLOR",
                Support = new DeviceSupportedProperties()
                {
                    UserOldSnapCommands = true,
                    SmsMode = true,
                    CellularNetwork = true,
                    RemoteController = true,
                    WirelessKeypad = true,
                    WirelessDevice = true,

                    EmergencyButtons = true,
                    Battery = true,

                    WiredKeypad = true,
                    PartitionArmingModeInsteadInputsInterlockingStates = true,

                    PartitionSoundSignalling = true,
                    PartitionAutoArming = true,
                },
                UserRecordSizeInNVTable = 20,
                Hardware = new DeviceHardware()
                {
                    MemorySize = 7680,
                    Matches = hw =>
                    {
                        // Only model 1 matches. The 2-partition, 3-output, 14-input layout is
                        // excluded here as well, because it belongs to the TALROLOR230NWB.
                        return hw.Family == 6 && hw.HasISM && hw.HasPlatformCBasedModule && !(hw.Partitions == 2 && hw.Outputs == 3 && hw.Inputs == 14) && hw.Model == 1;
                    },
                    RecvBufferSize = 256,
                }
            };
        }

        /// <summary>
        /// Returns the enum name, the same text that XmlDeviceEvents compares with Device filters.
        /// </summary>
        public override string ToString()
        {
            return Type.ToString();
        }
    }
}
