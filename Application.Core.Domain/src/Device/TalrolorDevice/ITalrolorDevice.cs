/*
 * Adds panel collections and a mapping between wireless output numbers and ids to the common
 * device view. RemoteController and SmartTag are written with a namespace prefix because each name
 * is both an imported namespace and a type inside it.
 */
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using System.Collections.Generic;

namespace Application.Core.Domain.Device.TalrolorDevice
{
    /// <summary>
    /// A TALROLOR panel adds partitions, users, wireless devices and smart home data to the common
    /// device view.
    /// </summary>
    public interface ITalrolorDevice : IDevice
    {
        ICollection<TalrolorPartition> Partitions { get; set; }
        ICollection<RemoteController.RemoteController> RemoteControllers { get; set; }
        ICollection<SmartDevice> SmartDevices { get; set; }
        /// <summary>
        /// Written with its full namespace because no using directive in this file imports
        /// Tcl.Domain.Configuration.
        /// </summary>
        Tcl.Domain.Configuration.SmartHomeConfiguration SmartHomeConfiguration { get; set; }
        ICollection<User> Users { get; set; }
        ICollection<SmartTag.SmartTag> SmartTags { get; set; }
        ICollection<Outputs.WirelessOutput> WirelessOutputs { get; set; }
        /// <summary>
        /// This method and WirelessOutputIdToNumber convert in opposite directions between a
        /// wireless output's number and its id; the implementing model decides the mapping.
        /// </summary>
        int WirelessOutputNumberToId(int outputNumber);
        int WirelessOutputIdToNumber(int outputId);
        ICollection<Inputs.WirelessInput> WirelessInputs { get; set; }
        TalrolorMonitoringEvents MonitoringEvents { get; set; }
    }
}
