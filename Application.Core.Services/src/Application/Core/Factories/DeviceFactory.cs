/*
 * Builds configured device objects from a device type. GetBlankDevice finds the first entry in the
 * static AllDevices list whose Type matches and creates a fresh instance of that entry's concrete
 * class by reflection. Each CreateDevice overload then picks a builder by the blank device's
 * interface. Transmitter devices only receive a config, while Talrolor devices also receive
 * whichever extra collections that overload carries. The overloads differ only in where the config
 * comes from, which Add steps they chain and whether unsupported types are allowed. If no device
 * is found, or the blank device matches neither interface, the result is null.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Models;
using Application.Core.Services;
using Application.Core.Services.DeviceBuilder;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Device.TalrolorDevice.Models;
using Application.Core.Domain.Device.Transmitters.EpxDevices.Models;

namespace Application.Core.Factories
{
    public static class DeviceFactory
    {
        /// <summary>
        /// Entries here are used only to read Type and Supported and to supply a concrete class to
        /// instantiate; callers never get these objects. List order matters, because the first
        /// entry with a given Type decides the lookup. The field is readonly, but the list itself
        /// can still be changed.
        /// </summary>
        public static readonly ICollection<IDevice> AllDevices = new List<IDevice>
        {
            new Epx400(),
            new Epx400xC(),
            new Lx20B(),
            new Lx2NB(),
            new Talrolor300w(),
            new Talrolor230nwb(),
            new Talrolor220nwb(),
            new Talrolor200nwb(),
            new Talrolor200nw(),
            new Talrolor200nb(),
            new Talrolor200n(),
            new ActiveTrack2(),
            new ActiveTrack(),
            new ActiveTrackBP()
        };

        /// <summary>
        /// Returns a new object rather than the list entry, so callers can change it without
        /// touching AllDevices. The search stops at the first Type match. If that entry is
        /// unsupported and allowUnsupported is false, the method returns null even when a later
        /// entry has the same type and is supported. A type with no entry also yields null.
        /// </summary>
        public static IDevice GetBlankDevice(DeviceType type, bool allowUnsupported = false)
        {
            IDevice device = null;

            foreach (IDevice deviceItem in AllDevices)
            {
                if (deviceItem.Type == type)
                {
                    if (deviceItem.Supported || allowUnsupported)
                    {
                        // CreateInstance requires a public parameterless constructor on the
                        // concrete class.
                        device = (IDevice)System.Activator.CreateInstance(deviceItem.GetType());
                        break;
                    }
                    else
                    {
                        // Stops the search here instead of continuing, so an unsupported first
                        // match ends the lookup with null.
                        break;
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Config-only overload: a Talrolor device gets only its config. Unsupported types are
        /// rejected. A null blank device matches neither pattern below, so null is returned.
        /// </summary>
        public static IDevice CreateDevice(DeviceBuilderBasicInputData input, Config config, DeviceType type)
        {
            var blankDevice = GetBlankDevice(type);
            IDevice resultDevice = null;

            // The transmitter check comes first, so a type implementing both interfaces would take
            // this branch.
            if (blankDevice is ITransmitterDevice transmitterDevice)
            {
                var transmitterDeviceBuilder =
                    new TransmitterDeviceBuilder(input.MemoryMapService, transmitterDevice);
                resultDevice = transmitterDeviceBuilder.AddConfig(config).Build();
            }
            else if (blankDevice is ITalrolorDevice talrolorDevice)
            {
                // The Talrolor builder needs the serialize, wireless and smart-device services
                // from input, while the transmitter builder needs only MemoryMapService.
                var talrolorDeviceBuilder = new TalrolorDeviceBuilder(input.MemoryMapService, input.SerializeService,
                    input.WirelessDeviceService, input.SmartDeviceService, talrolorDevice);
                resultDevice = talrolorDeviceBuilder.AddConfig(config).Build();
            }

            return resultDevice;
        }


        /// <summary>
        /// The transmitter branch ignores extraData. The Talrolor branch reads its members
        /// directly, so extraData must be non-null for Talrolor types.
        /// </summary>
        public static IDevice CreateDevice(DeviceBuilderBasicInputData input, Config config, DeviceType type,
            ConfigExtraData extraData)
        {
            var blankDevice = GetBlankDevice(type);
            IDevice resultDevice = null;

            if (blankDevice is ITransmitterDevice transmitterDevice)
            {
                var transmitterDeviceBuilder =
                    new TransmitterDeviceBuilder(input.MemoryMapService, transmitterDevice);
                resultDevice = transmitterDeviceBuilder.AddConfig(config).Build();
            }
            else if (blankDevice is ITalrolorDevice talrolorDevice)
            {
                var talrolorDeviceBuilder = new TalrolorDeviceBuilder(input.MemoryMapService, input.SerializeService,
                    input.WirelessDeviceService, input.SmartDeviceService, talrolorDevice);
                // Config is added first, and the keypad, wireless output (from Sirens), detector
                // and remote controller steps receive the same config as a second argument.
                resultDevice = talrolorDeviceBuilder
                    .AddConfig(config)
                    .AddKeypads(extraData.Keypads, config)
                    .AddWirelessOutputs(extraData.Sirens, config)
                    .AddDetectors(extraData.Detectors, config)
                    .AddUsers(extraData.Users)
                    .AddSmartTags(extraData.SmartTags)
                    .AddRemoteControllers(extraData.RemoteControllers, config)
                    .Build();
            }

            return resultDevice;
        }

        /// <summary>
        /// Like the previous overload, but it also adds smart devices and the smart-home
        /// configuration. It passes allowUnsupported through, so a type whose entry is marked
        /// unsupported can still be built.
        /// </summary>
        public static IDevice CreateDevice(DeviceBuilderBasicInputData input, Config config, DeviceType type,
            ConfigExtraData extraData, bool allowUnsupported)
        {
            var blankDevice = GetBlankDevice(type, allowUnsupported);
            IDevice resultDevice = null;

            if (blankDevice is ITransmitterDevice transmitterDevice)
            {
                var transmitterDeviceBuilder =
                    new TransmitterDeviceBuilder(input.MemoryMapService, transmitterDevice);
                resultDevice = transmitterDeviceBuilder
                    .AddConfig(config)
                    .Build();
            }
            else if (blankDevice is ITalrolorDevice talrolorDevice)
            {
                var talrolorDeviceBuilder = new TalrolorDeviceBuilder(input.MemoryMapService, input.SerializeService,
                    input.WirelessDeviceService, input.SmartDeviceService, talrolorDevice);
                resultDevice = talrolorDeviceBuilder
                    .AddConfig(config)
                    .AddKeypads(extraData.Keypads, config)
                    .AddWirelessOutputs(extraData.Sirens, config)
                    .AddDetectors(extraData.Detectors, config)
                    .AddUsers(extraData.Users)
                    .AddSmartTags(extraData.SmartTags)
                    .AddRemoteControllers(extraData.RemoteControllers, config)
                    .AddSmartDevices(extraData.SmartDevices)
                    .AddSmartHomeConfiguration(extraData.SmartHomeConfiguration)
                    .Build();
            }

            return resultDevice;
        }

        /// <summary>
        /// Takes the device type, config and collections from one input model instead of separate
        /// arguments. It adds no smart devices or smart-home configuration.
        /// </summary>
        public static IDevice CreateDevice(DeviceBuilderBasicInputData input, CreateNewDeviceInputData inputModel)
        {
            var blankDevice = GetBlankDevice(inputModel.DeviceType);
            IDevice resultDevice = null;

            if (blankDevice is ITransmitterDevice transmitterDevice)
            {
                var transmitterDeviceBuilder =
                    new TransmitterDeviceBuilder(input.MemoryMapService, transmitterDevice);
                resultDevice = transmitterDeviceBuilder.AddConfig(inputModel.Config).Build();
            }
            else if (blankDevice is ITalrolorDevice talrolorDevice)
            {
                var talrolorDeviceBuilder = new TalrolorDeviceBuilder(input.MemoryMapService, input.SerializeService,
                    input.WirelessDeviceService, input.SmartDeviceService, talrolorDevice);
                resultDevice = talrolorDeviceBuilder
                    .AddConfig(inputModel.Config)
                    .AddKeypads(inputModel.Keypads, inputModel.Config)
                    .AddWirelessOutputs(inputModel.Sirens, inputModel.Config)
                    .AddDetectors(inputModel.Detectors, inputModel.Config)
                    .AddUsers(inputModel.Users)
                    .AddSmartTags(inputModel.SmartTags)
                    .AddRemoteControllers(inputModel.RemoteControllers, inputModel.Config)
                    .Build();
            }

            return resultDevice;
        }

        /// <summary>
        /// Passes one combined DeviceSnapL collection through AddDevices instead of separate
        /// keypad, siren, detector, smart tag and remote controller lists. Users and the smart-home
        /// configuration are still added separately.
        /// </summary>
        public static IDevice CreateDevice(DeviceBuilderBasicInputData input, CreateNewDeviceInputData inputModel,
            ICollection<DeviceSnapL> devices)
        {
            var blankDevice = GetBlankDevice(inputModel.DeviceType);
            IDevice resultDevice = null;

            if (blankDevice is ITransmitterDevice transmitterDevice)
            {
                var transmitterDeviceBuilder =
                    new TransmitterDeviceBuilder(input.MemoryMapService, transmitterDevice);
                resultDevice = transmitterDeviceBuilder.AddConfig(inputModel.Config).Build();
            }
            else if (blankDevice is ITalrolorDevice talrolorDevice)
            {
                var talrolorDeviceBuilder = new TalrolorDeviceBuilder(input.MemoryMapService, input.SerializeService,
                    input.WirelessDeviceService, input.SmartDeviceService, talrolorDevice);
                resultDevice = talrolorDeviceBuilder
                    .AddConfig(inputModel.Config)
                    .AddUsers(inputModel.Users)
                    .AddDevices(devices, inputModel.Config)
                    .AddSmartHomeConfiguration(inputModel.SmartHomeConfiguration)
                    .Build();
            }

            return resultDevice;
        }
    }
}
