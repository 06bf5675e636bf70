/*
 * Describes the TALROLOR200NW in its constructor: the wired counts of the other Talrolor models
 * plus 9 wireless inputs and 9 remote controllers. The wireless, keypad and remote-controller
 * features are switched on, and the hardware test looks for family 6 panels.
 */
using System;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    public class Talrolor200nw : TalrolorDevice
    {
        public override DeviceType Type
        {
            get
            {
                return DeviceType.TALROLOR200NW;
            }
        }

        public Talrolor200nw()
        {
            Supported = false;

            // WirelessOutputs is 0, so WirelessOutputIdToNumber in TalrolorDevice returns 0 for
            // every id on this model.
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

            // The matcher takes family 6 hardware that has ISM but no platform-C module. Hardware
            // with both flags goes to the TALROLOR200NWB, TALROLOR220NWB or TALROLOR230NWB
            // instead.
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

                    Battery = true,

                    WirelessDevice = true,
                    EmergencyButtons = true,
                    WiredKeypad = true,
                    PartitionArmingModeInsteadInputsInterlockingStates = true,

                    PartitionSoundSignalling = true,
                    PartitionAutoArming = true,
                },
                UserRecordSizeInNVTable = 20,
                Hardware = new DeviceHardware()
                {
                    MemorySize = 7680,
                    Matches = hw => hw.Family == 6 && hw.HasISM && !hw.HasPlatformCBasedModule,
                    RecvBufferSize = 256,
                }
            };
        }

        public override string ToString()
        {
            return Type.ToString();
        }
    }
}
