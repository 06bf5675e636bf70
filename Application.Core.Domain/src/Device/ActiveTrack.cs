/*
 * Describes a device model that is marked unsupported and has no counts or feature flags set. It
 * is recognized from hardware words read from the unit through the Matches predicate on its
 * hardware description.
 */
namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Active Track v2.1
    /// </summary>
    public class ActiveTrack : AtDevice
    {
        /// <summary>
        /// ActiveTrack2 reports the same DeviceType, so only the hardware predicate tells these two
        /// models apart.
        /// </summary>
        public override DeviceType Type => DeviceType.ActiveTrack;

        public ActiveTrack()
        {
            Supported = false;
            Counts = new DeviceCounts();
            Properties = new DeviceProperties
            {
                Support = new DeviceSupportedProperties(),
                Hardware = new DeviceHardware
                {
                    MemorySize = 7680,
                    Matches = hw => hw.Family == (byte) FamilyType.ActiveTrackBased && hw.Inputs == 5 && !hw.HasPlatformCBasedModule,
                    RecvBufferSize = 256,
                    BuiltInModules = new DeviceModule[0]
                },
                LogoImageName = "None",
                BlankFileName = "None"
            };
        }
    }
}
