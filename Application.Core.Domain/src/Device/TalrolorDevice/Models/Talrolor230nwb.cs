/*
 * Describes the TALROLOR230NWB, the largest of these Talrolor models. It has more wireless inputs,
 * remote controllers, users and wireless keypads, 3 wireless outputs, a larger memory size and
 * receive buffer, and a list of older models whose configurations it can import.
 */
using Application.Core.Domain.RemoteController;
using System.Collections.Generic;
using System;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    public class Talrolor230nwb : TalrolorDevice
    {
        public override DeviceType Type
        {
            get
            {
                return DeviceType.TALROLOR230NWB;
            }
        }

        public Talrolor230nwb()
        {
            // Supported, like the TALROLOR200NB; this overwrites the false set by the base
            // constructor.
            Supported = true;

            // WirelessOutputs 3 after WiredOutputs 3 gives wireless ids 0, 1 and 2 the output
            // numbers 4, 5 and 6 in TalrolorDevice. A WirelessOutputCount event type gets 3
            // events.
            Counts = new DeviceCounts()
            {
                WirelessInputs = 25,
                WiredInputs = 7,
                WiredOutputs = 3,
                Partitions = 2,
                RemoteControllers = 32,
                WirelessOutputs = 3,
                Users = 32,
                WirelessKeypads = 32,
                SmsForwards = 2,
                AuthorizedSmsPhoneNumbers = 5,
                SmsCustomMessageLength = 31,
                SmsNotifications = 10,
                SmsMessagesTotal = 32,
                WiredKeypads = 3,
            };

            // The matcher needs hardware with ISM and a platform-C module that reports exactly 2
            // partitions, 3 outputs and 14 inputs. The reported 14 inputs are compared, not the
            // WiredInputs count of 7. The button list offers plain Arm and ArmImmediately rather
            // than arming by mode. The flags use UserNewSnapCommands and leave out
            // PartitionArmingModeInsteadInputsInterlockingStates.
            Properties = new DeviceProperties()
            {
                BlankFileName = "blank_talrolor230nwb",
                EventsFileName = "Events_TALROLOR",
                LogoImageName = "Callisto32",

                Hardware = new DeviceHardware()
                {
                    MemorySize = 15872,
                    Matches = hw => hw.Family == 6 && hw.HasISM && hw.HasPlatformCBasedModule && hw.Partitions == 2 && hw.Outputs == 3 && hw.Inputs == 14,
                    RecvBufferSize = 345,
                },

                CanImportFrom = new DeviceType[]
                {
                    DeviceType.TALROLOR200N,
                    DeviceType.TALROLOR200NB,
                    DeviceType.TALROLOR200NW,
                    DeviceType.TALROLOR200NWB,
                    DeviceType.TALROLOR220NWB
                },

                RemoteControlButtonFunctionsAvailable = new List<Utils.UniversalValue>()
                {
                    ButtonFunction.Nop,

                    ButtonFunction.Arm,
                    ButtonFunction.Disarm,
                    ButtonFunction.Alarm,
                    ButtonFunction.SilentAlarm,
                    ButtonFunction.Out1On,
                    ButtonFunction.Out2On,
                    ButtonFunction.Out3On,
                    ButtonFunction.Out1Off,
                    ButtonFunction.Out2Off,
                    ButtonFunction.Out3Off,
                    ButtonFunction.ArmImmediately,
                    ButtonFunction.Medic
                },

                UserRecordSizeInNVTable = 20,

                Support = new DeviceSupportedProperties()
                {
                    SmsMode = true,
                    CellularNetwork = true,
                    WirelessDevice = true,
                    WirelessKeypad = true,
                    RemoteController = true,

                    WirelessSirenWithoutZones = true,
                    TEOL = true,
                    Chime = true,
                    EmergencyButtons = true,
                    KP32 = true,
                    UserNewSnapCommands = true,
                    UserCategory = true,
                    ContactId = true,
                    Locks = true,
                    WiredKeypad = true,
                    AlarmHistoryNotificationDisabling = true,
                    QuickArming = true,
                    PreventArming = true,
                    AccessCodeLength = true,
                    AlarmMemory = true,
                    NamedLines= true,
                    PartitionSoundSignalling = true,
                    PartitionAutoArming = true,
                    A1D8UserIds = true,
                    A1D8LineNumbers = true,
                    Battery = true,
                    UserNameInMemoryMap = true
                },
            };
        }

        public override string ToString()
        {
            return Type.ToString();
        }
    }
}
