/*
 * Describes the TALROLOR200NWB, a model not marked supported. Its counts, memory size, receive
 * buffer and feature flags equal those of the TALROLOR200NW; only the type and the hardware
 * matcher differ.
 */
using System;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    public class Talrolor200nwb : TalrolorDevice
    {
        public override DeviceType Type
        {
            get
            {
                return DeviceType.TALROLOR200NWB;
            }
        }

        public Talrolor200nwb()
        {
            Supported = false;

            // With WiredOutputs 3 and WirelessOutputs 0, WirelessOutputNumberToId maps every
            // output number to id 0.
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

            // The matcher requires ISM, a platform-C module and model 0, and rejects the exact
            // TALROLOR230NWB layout. For hardware with both flags, the three matchers therefore
            // split the cases by layout first and by model number second.
            Properties = new DeviceProperties()
            {
                EventsFileName = "Events_TALROLOR",
                Support = new DeviceSupportedProperties()
                {
                    UserOldSnapCommands = true,
                    SmsMode = true,
                    CellularNetwork = true,

                    WirelessDevice = true,
                    WirelessKeypad = true,
                    RemoteController = true,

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
                        // The reported layout of 2 partitions, 3 outputs and 14 inputs is left to
                        // the TALROLOR230NWB. Model 0 tells this model apart from the TALROLOR220NWB, which
                        // has identical hardware flags.
                        return hw.Family == 6 && hw.HasISM && hw.HasPlatformCBasedModule && !(hw.Partitions == 2 && hw.Outputs == 3 && hw.Inputs == 14) && hw.Model == 0;
                    },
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
