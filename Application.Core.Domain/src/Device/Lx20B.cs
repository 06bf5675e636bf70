/*
 * Describes an LX transmitter model with 5 inputs, 2 outputs and 2 partitions. It sets cellular,
 * dual-SIM, phone line and battery features and is recognized by an LX-family hardware predicate.
 */
namespace Application.Core.Domain.Device
{
    public class Lx20B : LxDevice
    {
        public override DeviceType Type => DeviceType.LX20B;

        public Lx20B()
        {
            // Of the device models here, this is the only one marked supported.
            Supported = true;
            // Zones is 5 and Outputs is 2. Output labels from TransmitterDevice are "1 (OUT1)" and
            // "2 (OUT2)", and the NC-NO-C form does not occur because no output number exceeds 2.
            Counts = new DeviceCounts
            {
                WiredInputs = 5,
                WiredOutputs = 2,
                Partitions = 2,
                SmsForwards = 5,
                SmsMessagesTotal = 2000,
                SmsCustomMessageLength = 160,
                SmsStatusMessagesTotal = 160,
                SmsNotifications = 5,
                AuthorizedSmsPhoneNumbers = 5,
            };
            Properties = new DeviceProperties
            {
                Support = new DeviceSupportedProperties
                {
                    CellularNetwork = true,
                    SmsMode = true,
                    DualSim = true,
                    ExternalPhoneLine = true,
                    SmsModeAfterFailedConnectionAttempts = true,
                    Battery = true,
                    UserCode = true,
                    PSTN = true,
                },
                Hardware = new DeviceHardware
                {
                    MemorySize = 0x1E00,
                    Matches = hw => hw.Family == (byte) FamilyType.LX
                                    && hw.Partitions == 2 
                                    && hw.HasDTMF 
                                    && hw.HasRS232 
                                    && hw.HasPlatformCBasedModule 
                                    && hw.Outputs == 2 
                                    && hw.Modem != DeviceModem.TIBBO_EM203A 
                                    && hw.Inputs == 5,
                    RecvBufferSize = 0x100,
                    BuiltInModules = new DeviceModule[0]
                },
                LogoImageName = "ClassicT",
                BlankFileName = "blank_lx20b",
                EventsFileName = "Events_LX",
            };
        }
    }
}
