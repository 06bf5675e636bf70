/*
 * A plain settable container that groups users, wireless and smart devices, smart home settings, a
 * `Config` object and the firmware, serial number and type strings. It has no logic, so nothing
 * here is checked or given a default, and reference properties start as null.
 */
using System.Collections.Generic;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Models.Emi
{
    public class EmiConfigInputModel
    {
        public ICollection<User> Users { get; set; }
        public bool UseBasicUsers { get; set; }
        public ICollection<WirelessDevice> WirelessDevices { get; set; }
        public ICollection<SmartDevice> SmartDevices { get; set; }
        public SmartHomeConfiguration SmartHomeConfiguration { get; set; }
        /// <summary>
        /// Nothing in this class links this flag to `Config` or `SmartHomeConfiguration`; each
        /// property is set on its own.
        /// </summary>
        public bool HasJsonConfiguration { get; set; }


        public Config Config { get; set; }

        public string Firmware { get; set; }

        public string SerialNumber { get; set; }

        public string Type { get; set; }
    }
}
