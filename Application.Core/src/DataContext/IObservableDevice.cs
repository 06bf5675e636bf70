/*
 * Describes a device model that UI code can bind to. It exposes the device type, counts, support
 * flags, monitoring event groups and one ObservableCollection for each kind of configured item,
 * plus a read-only sequence of all wireless devices. Adding to or removing from an existing
 * collection raises change notifications. The collections are settable, though, and a binding
 * attached to an old instance sees nothing after the property is replaced.
 */
using System.Collections.ObjectModel;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.SmartTag;
using System.Collections.Generic;
using Application.Core.Models;
using Application.Core.Domain.SmartDevices;

namespace Application.Core.DataContext
{
    public interface IObservableDevice
    {
        DeviceType Type { get; set; }

        DeviceCounts Counts { get; set; }

        ObservableCollection<IChannel> MonitoringChannels { get; set; }

        ObservableCollection<IUser> Users { get; set; }

        ObservableCollection<IInput> WiredInputs { get; set; }

        ObservableCollection<IWirelessInput> WirelessInputs { get; set; }

        ObservableCollection<IOutput> WiredOutputs { get; set; }

        ObservableCollection<ITalrolorWirelessOutput> WirelessOutputs { get; set; }

        ObservableCollection<IRemoteController> RemoteControllers { get; set; }

        ObservableCollection<ISmartTag> SmartTags { get; set; }

        ObservableCollection<ISmartDevice> SmartDevices { get; set; }

        ObservableCollection<IPartition> Partitions { get; set; }

        MonitoringEventGroupsModel MonitoringEventGroups { get; set; }

        IEnumerable<WirelessDevice> AllWirelessDevices { get; }

        bool IsDualSim { get; set; }

        int AccessCodeLength { get; set; }

        DeviceSupportedProperties Support { get; set; }
    }
}
