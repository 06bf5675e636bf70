/*
 * Describes an unsupported LX transmitter model with 4 wired inputs, 1 output, 2 partitions and 2
 * external inputs. It enables only the cellular, SMS-mode and user-code features.
 */
namespace Application.Core.Domain.Device
{
    public class Lx2NB : LxDevice
    {
        public override DeviceType Type => DeviceType.LX2NB;

        public Lx2NB()
        {
            Supported = false;
            // ExternalInputs is not added to Zones, so Zones stays 4.
            Counts = new DeviceCounts
            {
                WiredInputs = 4,
                WiredOutputs = 1,
                Partitions = 2,
                SmsForwards = 5,
                SmsMessagesTotal = 2000,
                SmsCustomMessageLength = 160,
                SmsStatusMessagesTotal = 160,
                SmsNotifications = 5,
                AuthorizedSmsPhoneNumbers = 5,
                ExternalInputs = 2,
            };
            Properties = new DeviceProperties
            {
                Support = new DeviceSupportedProperties
                {
                    CellularNetwork = true,
                    SmsMode = true,
                    UserCode = true
                },
                Hardware = new DeviceHardware
                {
                    MemorySize = 0x1E00,
                    Matches = hw => hw.Family == (byte) FamilyType.LX 
                                    && hw.Partitions == 2
                                    && hw.Outputs == 1
                                    && hw.Modem != DeviceModem.ESPRESSIF_MODEM
                                    && hw.Inputs == 4,
                    RecvBufferSize = 0x100,
                    BuiltInModules = new DeviceModule[0]
                },
                LogoImageName = "ClassicT",
                BlankFileName = "blank_lx2nb",
                EventsFileName = "Events_LX",
            };
        }
    }
}
