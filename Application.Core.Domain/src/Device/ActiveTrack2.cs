/*
 * Describes an unsupported device model that shares ActiveTrack's DeviceType. It is picked out
 * from the same hardware family by the platform-C soft-module bit and by the GPS and low-current
 * bits.
 */
namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Active Track v2.2
    /// </summary>
    public class ActiveTrack2 : AtDevice
    {
        public override DeviceType Type => DeviceType.ActiveTrack;

        public ActiveTrack2()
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
                                    && (!hw.GpsDisabled || !hw.HasLowCurrentModule),
                    RecvBufferSize = 256,
                    BuiltInModules = new DeviceModule[0]
                },
                LogoImageName = "None",
                BlankFileName = "None"
            };
        }
    }
}
