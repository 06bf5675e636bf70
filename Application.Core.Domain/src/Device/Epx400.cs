/*
 * Describes an unsupported transmitter model with 9 wired inputs, 3 wired outputs, 2 partitions
 * and SMS limits. It sets feature flags for cellular, Ethernet, phone line, battery and related
 * options. It is recognized by a PX-family hardware predicate.
 */
namespace Application.Core.Domain.Device
{
    public class Epx400 : EpxDevice
    {
        public override DeviceType Type => DeviceType.EPX400;

        public Epx400()
        {
            Supported = false;
            // With no wireless counts, Zones is 9 and Outputs is 3. Through
            // TransmitterDevice.FormatOutputName, outputs 1 and 2 are labeled OUT1 and OUT2, and
            // output 3 is labeled NC-NO-C.
            Counts = new DeviceCounts
            {
                WiredInputs = 9,
                WiredOutputs = 3,
                Partitions = 2,
                SmsForwards = 5,
                SmsMessagesTotal = 2000,
                SmsCustomMessageLength = 160,
                SmsStatusMessagesTotal = 160,
                SmsNotifications = 5,
                AuthorizedSmsPhoneNumbers = 5
            };
            // Unlike the ActiveTrack models, this initializer supplies an events file name as well
            // as blank and logo names.
            Properties = new DeviceProperties
            {
                BlankFileName = "blank_epx400",
                EventsFileName = "Events_LX",
                LogoImageName = "DualPowerT",
                Support = new DeviceSupportedProperties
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
                    SleepWhenBatteryVoltageLessThan = true
                },
                Hardware = new DeviceHardware
                {
                    MemorySize = 0x1E00,
                    Matches = hw => hw.Family == (byte) FamilyType.PX 
                                    && hw.HasDialer 
                                    && !hw.DownloadingEnabled 
                                    && hw.HasPlatformCBasedModule 
                                    && (byte)hw.Modem != 0 
                                    && hw.Outputs == 3 
                                    && hw.Inputs == 9,
                    RecvBufferSize = 0x100,
                    BuiltInModules = new DeviceModule[0]
                },
            };
        }
    }
}
