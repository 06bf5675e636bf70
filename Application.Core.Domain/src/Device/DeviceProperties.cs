/*
 * Static description of a device model. It groups resource file names, hardware matching data,
 * family, import sources, user-record size, supported features and a minimum firmware string.
 */
using Application.Core.Utils;
using System.Collections.Generic;

namespace Application.Core.Domain.Device
{
    public class DeviceProperties
    {
        public List<UniversalValue> RemoteControlButtonFunctionsAvailable { get; set; }
        public string BlankFileName { get; set; }
        public string EventsFileName { get; set; }
        public string LogoImageName { get; set; }
        public DeviceHardware Hardware { get; set; }
        public FamilyType FamilyType { get; set; }
        public DeviceType[] CanImportFrom { get; set; }
        public int UserRecordSizeInNVTable { get; set; }
        public DeviceSupportedProperties Support { get; set; }
        public string MinimumRecommendedFirmwareVersion { get; set; }

        /// <summary>
        /// EventsFileName and Support are not set here and stay null unless a model's initializer
        /// assigns them. The default Hardware has a Matches predicate that matches nothing.
        /// </summary>
        public DeviceProperties()
        {
            RemoteControlButtonFunctionsAvailable = new List<UniversalValue>();
            BlankFileName = string.Empty;
            LogoImageName = string.Empty;
            Hardware = new DeviceHardware();
            FamilyType = FamilyType.None;
            CanImportFrom = new DeviceType[0];
            UserRecordSizeInNVTable = 0;
            MinimumRecommendedFirmwareVersion = "";
        }
    }
}
