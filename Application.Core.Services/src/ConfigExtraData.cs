/*
 * Sorts the extra data of an EMI configuration into typed lists. LoadEmi turns the XML wireless
 * devices into objects through the wireless device service and keeps only those whose
 * AvailableDevices contain the target device type. It then puts each kept device into the first
 * kind the service reports, copies the users as they are and builds smart devices from XML through
 * the smart device service. The lists are created empty by the constructor and LoadEmi only
 * appends, so a second call on the same instance adds every item again.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Services
{
    /// <summary>
    /// The parts of a configuration file that are not in the memory map, sorted into the lists the
    /// device builder takes: wireless devices by kind, users, smart devices and the smart home
    /// configuration.
    /// </summary>
    public class ConfigExtraData
    {
        public ICollection<WirelessDevice> Keypads { get; set; }
        public ICollection<WirelessDevice> Sirens { get; set; }
        public ICollection<WirelessDevice> Detectors { get; set; }
        public ICollection<WirelessDevice> SmartTags { get; set; }
        public ICollection<WirelessDevice> RemoteControllers { get; set; }
        public ICollection<User> Users { get; set; }
        public ICollection<SmartDevice> SmartDevices { get; set; }
        public SmartHomeConfiguration SmartHomeConfiguration { get; set; }

        /// <summary>
        /// Every list starts empty, so LoadEmi can add without null checks and callers get empty
        /// lists when the file has no extra data; SmartHomeConfiguration stays null here.
        /// </summary>
        public ConfigExtraData()
        {
            Keypads = new List<WirelessDevice>();
            Sirens = new List<WirelessDevice>();
            Detectors = new List<WirelessDevice>();
            SmartTags = new List<WirelessDevice>();
            RemoteControllers = new List<WirelessDevice>();
            Users = new List<User>();
            SmartDevices = new List<SmartDevice>();
        }

        /// <summary>
        /// Sorts the wireless devices, users and smart devices of the file. Wireless devices that
        /// do not work with the device type, or fit no list, are left out and returned.
        /// </summary>
        public List<WirelessDevice> LoadEmi(DeviceType type, EmiConfig emiConfig, IWirelessDeviceService wirelessDeviceService,
            ISmartDeviceService smartDeviceService)
        {
            var unsupported = new List<WirelessDevice>();
            // A null config or a config without extra data returns an empty list and leaves all
            // collections as the constructor made them.
            var extraData = emiConfig?.ExtraData;
            if (extraData == null)
            {
                return unsupported;
            }

            var xmlWirelessDevices = extraData.XmlConfiguration?.WirelessDevices;
            // Both the XML list and the service are needed; without the service the wireless
            // devices are skipped entirely, neither sorted nor returned as unsupported.
            if (xmlWirelessDevices != null && wirelessDeviceService != null)
            {
                foreach (var wirelessDevice in wirelessDeviceService.ConvertToWirelessDevices(xmlWirelessDevices))
                {
                    // The device type test comes first, so a device whose AvailableDevices is null
                    // or lacks the type is returned as unsupported whatever its kind.
                    if (wirelessDevice.AvailableDevices == null || !wirelessDevice.AvailableDevices.Contains(type))
                    {
                        unsupported.Add(wirelessDevice);
                    }
                    else if (wirelessDeviceService.IsKeypad(wirelessDevice))
                    {
                        // The kinds are tested in a fixed order and a device goes only into the
                        // first list that matches; one the service reports as both keypad and
                        // detector ends up only in Keypads.
                        Keypads.Add(wirelessDevice);
                    }
                    else if (wirelessDeviceService.IsDetector(wirelessDevice))
                    {
                        Detectors.Add(wirelessDevice);
                    }
                    else if (wirelessDeviceService.IsOutput(wirelessDevice))
                    {
                        // Devices the service reports as outputs are collected in the Sirens list.
                        Sirens.Add(wirelessDevice);
                    }
                    else if (wirelessDeviceService.IsRemoteController(wirelessDevice))
                    {
                        RemoteControllers.Add(wirelessDevice);
                    }
                    else if (wirelessDeviceService.IsSmartTag(wirelessDevice))
                    {
                        SmartTags.Add(wirelessDevice);
                    }
                    else
                    {
                        // A device that fits the type but matches none of the five kinds is
                        // returned with the unsupported ones.
                        unsupported.Add(wirelessDevice);
                    }
                }
            }

            if (extraData.Users != null)
            {
                foreach (var user in extraData.Users)
                {
                    Users.Add(user);
                }
            }

            var xmlSmartDevices = extraData.XmlConfiguration?.SmartDevices;
            if (xmlSmartDevices != null && smartDeviceService != null)
            {
                foreach (var smartDevice in xmlSmartDevices.Select(smartDeviceService.CreateSmartDeviceFromXml))
                {
                    // Smart devices for which CreateSmartDeviceFromXml returns null are dropped
                    // without a trace; they are not added to the returned list, which holds
                    // wireless devices only.
                    if (smartDevice != null)
                    {
                        SmartDevices.Add(smartDevice);
                    }
                }
            }

            return unsupported;
        }
    }
}
