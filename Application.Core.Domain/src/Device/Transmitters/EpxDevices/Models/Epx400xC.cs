/*
 * Describes the EPX400XC transmitter model in its constructor: fixed wired and SMS counts, its
 * blank, events and logo names, feature flags and the hardware test that recognises it.
 */
using System;

namespace Application.Core.Domain.Device.Transmitters.EpxDevices.Models
{
    public class Epx400xC : EpxDevice
    {
        public override DeviceType Type
        {
            get
            {
                return DeviceType.EPX400XC;
            }
        }

        public Epx400xC()
        {
            Supported = true;

            // The 9 wired inputs and 3 wired outputs are the same values the hardware matcher
            // requires the panel to report.
            Counts = new DeviceCounts()
            {
                WiredInputs = 9,
                WiredOutputs = 3,
                Partitions = 2,
                SmsForwards = 5,
                SmsMessagesTotal = 2000,
                SmsCustomMessageLength = 160,
                SmsStatusMessagesTotal = 160,
                SmsNotifications = 5,
                AuthorizedSmsPhoneNumbers = 5,
            };

            // The matcher accepts family 3 hardware with a dialer, a platform-C module,
            // downloading enabled, a non-zero modem value, and exactly 3 outputs and 9 inputs.
            // This model reads a different events file from the Talrolor models, and
            // BuiltInModules is set to an empty array.
            Properties = new DeviceProperties()
            {
                BlankFileName = "blank_epx400xc",
                EventsFileName = "Events_LX",
                LogoImageName = "DualPowerT",
                Support = new DeviceSupportedProperties()
                {
                    CellularNetwork = true,
                    SmsMode = true,
                    Ethernet = true,
                    ChannelPriorities = true,
                    Locks = true,
                    ExternalPhoneLine = true,
                    DNS = true,
                    Battery = true,
                    UserCode = true,
                    ExtendedEthernetValues = true,
                    PSTN = true,
                    MonitorCode = true,
                    FirmwareCode = true,
                    SleepWhenBatteryVoltageLessThan = true,
                    Grade3 = true,
                    NonVolatileEvents = true,
                },
                Hardware = new DeviceHardware()
                {
                    MemorySize = 7680,
                    Matches = (hw) => hw.Family == 3 && hw.HasDialer && hw.HasPlatformCBasedModule && hw.DownloadingEnabled && hw.Modem != 0 && hw.Outputs == 3 && hw.Inputs == 9,
                    RecvBufferSize = 256,
                    BuiltInModules = new DeviceModule[] { }
                },
            };
        }
    }
}
