/*
 * Describes an unsupported device model of the ActiveTrackBased family. It has its own DeviceType
 * and is told apart from ActiveTrack2 only by two soft-module bits.
 */
namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Active Track BP
    /// </summary>
    public class ActiveTrackBP : AtDevice
    {
        public override DeviceType Type => DeviceType.ActiveTrackBP;

        public ActiveTrackBP()
        {
            Supported = false;
            Counts = new DeviceCounts();
            Properties = new DeviceProperties
            {
                Support = new DeviceSupportedProperties(),
                Hardware = new DeviceHardware
                {
                    MemorySize = 7680,
                    Matches = hw => hw.Family == (byte) FamilyType.ActiveTrackBased
                                    && hw.Inputs == 5
                                    && hw.HasPlatformCBasedModule
                                    && hw.GpsDisabled
                                    && hw.HasLowCurrentModule,
                    RecvBufferSize = 256,
                    BuiltInModules = new DeviceModule[0]
                },
                LogoImageName = "None",
                BlankFileName = "None"
            };
        }
    }
}
