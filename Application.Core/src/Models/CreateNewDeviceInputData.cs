/*
 * Carries the inputs for creating a device: its type, configuration and authorization, its serial,
 * firmware and hardware numbers, collections of wireless devices and users, and a smart-home
 * configuration.
 */
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Models
{
    public class CreateNewDeviceInputData
    {
        public DeviceType DeviceType { get; set; }
        public Config Config { get; set; }
        public AuthorizationType AuthorizationType { get; set; }

        public uint SerialNumber { get; set; }
        public uint Firmware { get; set; }
        public uint Hardware { get; set; }

        public ICollection<WirelessDevice> Detectors { get; set; }
        public ICollection<WirelessDevice> Sirens { get; set; }
        /// <summary>
        /// Users holds domain User objects, referenced through the Domain.Users namespace path.
        /// </summary>
        public ICollection<Domain.Users.User> Users { get; set; }
        public ICollection<WirelessDevice> Keypads { get; set; }
        public ICollection<WirelessDevice> RemoteControllers { get; set; }
        public ICollection<WirelessDevice> SmartTags { get; set; }

        public SmartHomeConfiguration SmartHomeConfiguration { get; set; }

        /// <summary>
        /// Starts all six collections as empty lists, so callers can add to them straight away.
        /// Config and SmartHomeConfiguration stay null, and the three numbers stay 0 until set.
        /// </summary>
        public CreateNewDeviceInputData()
        {
            Detectors = new List<WirelessDevice>();
            Sirens = new List<WirelessDevice>();
            Keypads = new List<WirelessDevice>();
            RemoteControllers = new List<WirelessDevice>();
            SmartTags = new List<WirelessDevice>();
            Users = new List<Domain.Users.User>();
        }
    }
}
