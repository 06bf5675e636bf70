/*
 * Checks that a device configuration survives a save and a reopen in both file formats, with the
 * services built by hand instead of through the app. The constructor creates a single memory-map
 * service and hands it to both the EMI service and the device service. The theory loads a blank
 * template from the resource assets, sets a service code and two users, and then serializes it.
 * Its EMI branch sends an input model through the EMI service and back. Its other branch
 * serializes the bare memory map. Each branch rebuilds a device from what it read, and the type,
 * the service code and the re-serialized memory map must all match the original.
 */
using System.Globalization;
using System.Linq;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Factories;
using Application.Core.Models.Emi;
using Application.Core.Resources;
using Application.Core.Services;
using Xunit;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Save a configuration file (.cmi memory map or encrypted .emi) and open it again, with the
    /// services joined as the program joins them.
    /// </summary>
    public class ConfigurationFileTests
    {
        private readonly MemoryMapService _memoryMapService;
        private readonly EmiService _emiService;
        private readonly DeviceService _deviceService;

        public ConfigurationFileTests()
        {
            var crcService = new CrcService();
            var cryptographyService = new CryptographyService();
            var binarySerializeService = new BinarySerializeService();
            var wirelessDeviceService = new WirelessDeviceService(null);
            var smartDeviceService = new SmartDeviceService(null);
            var userService = new UserService(null, crcService, cryptographyService);

            // The memory-map service is created before the EMI and device services because both
            // take it, so every path here reads and writes parameters through this one instance.
            _memoryMapService = new MemoryMapService(binarySerializeService, cryptographyService, crcService);
            _emiService = new EmiService(_memoryMapService, null, cryptographyService, wirelessDeviceService,
                smartDeviceService, userService, crcService);
            _deviceService = new DeviceService(wirelessDeviceService, _memoryMapService, binarySerializeService, smartDeviceService);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SavedConfigurationOpensAsTheSameDevice(bool isEmiFile)
        {
            // A new configuration from the blank template, with a service code and two users.
            var blankFileName = DeviceFactory.GetBlankDevice(DeviceType.TALROLOR230NWB).Properties.BlankFileName;
            // The resource manager may return the template as text or as raw bytes. Bytes are
            // widened one at a time to chars with no encoding step, so 0x41 becomes 'A'.
            var asset = Assets.ResourceManager.GetObject(blankFileName, CultureInfo.InvariantCulture);
            var blankText = asset as string ?? new string(((byte[])asset).Select(b => (char)b).ToArray());
            var device = _deviceService.DeserializeDevice(DeviceType.TALROLOR230NWB, blankText);
            var talrolor = (ITalrolorDevice)device;

            // A known value that is compared as the same literal on the opened device.
            _memoryMapService.SetParam<TalrolorServiceCode>(device.Config, "4321");
            talrolor.Users.Clear();
            talrolor.Users.Add(UserFactory.GetUser(device, UserFactory.GetAdministrator(device.Counts.Partitions)));
            // When the user's code is generated, the list holds only the administrator, so only
            // the administrator's code is passed in as already taken.
            talrolor.Users.Add(UserFactory.GetUser(device, UserFactory.GetUser(1, talrolor.Users.Select(u => u.Code))));

            // Saved as ConfigurationService.GetFileContent does, opened as LoadConfiguration does.
            IDevice opened;
            if (isEmiFile)
            {
                // The users, wireless devices, smart devices and smart-home settings go into the
                // input model alongside the memory map, not inside it.
                var content = _emiService.Serialize(new EmiConfigInputModel
                {
                    Firmware = string.Empty,
                    SerialNumber = string.Empty,
                    Type = device.Type.ToString(),
                    Config = device.Config,
                    UseBasicUsers = device.Properties.Support.UserOldSnapCommands,
                    HasJsonConfiguration = device.Properties.Support.EmiJsonConfiguration,
                    WirelessDevices = talrolor.WirelessInputs.Select(e => e.WirelessDevice).ToList(),
                    SmartDevices = talrolor.SmartDevices.ToList(),
                    Users = talrolor.Users,
                    SmartHomeConfiguration = talrolor.SmartHomeConfiguration
                });
                var emiConfig = _emiService.Deserialize(content);
                opened = _deviceService.CreateNewDevice(emiConfig, AuthorizationType.Installer, true);

                // Users are compared only in this branch, as (id, code, category) tuples in list
                // order, because the EMI input model carries them apart from the memory map.
                Assert.Equal(
                    talrolor.Users.Select(u => (u.Id, u.Code, u.Category)),
                    ((ITalrolorDevice)opened).Users.Select(u => (u.Id, u.Code, u.Category)));
            }
            else
            {
                // The same second argument, 0, is used in the final comparison, so both sides are
                // serialized alike.
                var content = _memoryMapService.Serialize(device.Config, 0);
                opened = _deviceService.CreateNewDevice(_memoryMapService.Deserialize(content, true, DeviceType.None));
            }

            Assert.Equal(device.Type, opened.Type);
            Assert.Equal("4321", _memoryMapService.GetParam<TalrolorServiceCode>(opened.Config).Value);
            // The memory maps are compared byte for byte, so any parameter that either format
            // loses or alters fails the test here, not only the service code.
            Assert.Equal(_memoryMapService.Serialize(device.Config, 0), _memoryMapService.Serialize(opened.Config, 0));
        }
    }
}
