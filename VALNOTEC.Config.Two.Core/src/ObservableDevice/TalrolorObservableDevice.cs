/*
 * Builds an editable, change-notifying model of a Talrolor device from its domain object. The
 * device constructor first runs the parameterless one, which gives every collection an empty
 * instance, then rebuilds each collection from the device, wrapping each item in an observable
 * class or a factory result. Users are filled before remote controllers and smart tags because
 * those wrappers receive the Users collection. AllWirelessDevices then gathers the wireless
 * devices of inputs, outputs, remote controllers and smart tags for saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.Tcl.Domain.Configuration;
using Application.Core.Tcl.Domain.Scenes;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    /// <summary>
    /// Members not touched by the device constructor, such as IsDualSim, ConfigurationWasChanged,
    /// AccessCodeLength and SmartScenes, keep their defaults: false, 0 and an empty collection.
    /// </summary>
    public class TalrolorObservableDevice : ITalrolorObservableDevice
    {
        public DeviceType Type { get; set; }
        public DeviceCounts Counts { get; set; }
        public ObservableCollection<IChannel> MonitoringChannels { get; set; }
        public ObservableCollection<IUser> Users { get; set; }
        public ObservableCollection<IPartition> Partitions { get; set; }
        public ObservableCollection<IInput> WiredInputs { get; set; }
        public ObservableCollection<IWirelessInput> WirelessInputs { get; set; }
        public ObservableCollection<IOutput> WiredOutputs { get; set; }
        public ObservableCollection<ITalrolorWirelessOutput> WirelessOutputs { get; set; }
        public ObservableCollection<ISmartTag> SmartTags { get; set; }
        public ObservableCollection<ISmartDevice> SmartDevices { get; set; }
        public ObservableCollection<IScene> SmartScenes { get; set; }
        public ObservableCollection<IRemoteController> RemoteControllers { get; set; }
        public MonitoringEventGroupsModel MonitoringEventGroups { get; set; }
        public ISmartHomeConfiguration SmartHomeConfiguration { get; set; }
        public bool IsDualSim { get; set; }
        public bool ConfigurationWasChanged { get; set; }
        public int AccessCodeLength { get; set; }

        public DeviceSupportedProperties Support { get; set; }

        /// <summary>
        /// Gives every collection and the smart home configuration a non-null empty value, so a
        /// device built this way can be filled or enumerated at once, including through
        /// AllWirelessDevices.
        /// </summary>
        public TalrolorObservableDevice()
        {
            MonitoringChannels = new ObservableCollection<IChannel>();
            Users = new ObservableCollection<IUser>();
            Partitions = new ObservableCollection<IPartition>();
            WiredInputs = new ObservableCollection<IInput>();
            WirelessInputs = new ObservableCollection<IWirelessInput>();
            WiredOutputs = new ObservableCollection<IOutput>();
            WirelessOutputs = new ObservableCollection<ITalrolorWirelessOutput>();
            SmartTags = new ObservableCollection<ISmartTag>();
            SmartDevices = new ObservableCollection<ISmartDevice>();
            RemoteControllers = new ObservableCollection<IRemoteController>();
            SmartScenes = new ObservableCollection<IScene>();
            SmartHomeConfiguration = new SmartHomeConfigurationObservable();
        }

        /// <summary>
        /// Aggregates all accesories into one collection for easy save
        /// </summary>
        public IEnumerable<WirelessDevice> AllWirelessDevices => WirelessInputs.Select(wi => wi.WirelessDevice).Concat(
            WirelessOutputs.Select(wo => wo.WirelessDevice).Concat(
            RemoteControllers.Select(rc => ((IUserAssignableWirelessDevice)rc).WirelessDevice).Concat(
            SmartTags.Select(st => ((IUserAssignableWirelessDevice)st).WirelessDevice))));

        /// <summary>
        /// device, device.Properties and device.SmartHomeConfiguration must be non-null, since they
        /// are dereferenced without checks.
        /// </summary>
        public TalrolorObservableDevice(ITalrolorDevice device, MonitoringEventGroupsModel monitoringEventGroups) : this()
        {
            Type = device.Type;
            Counts = device.Counts;
            Support = device.Properties.Support;

            // Each channel is added as the result of its Clone call cast to IChannel, not as the
            // device's own instance.
            MonitoringChannels = new ObservableCollection<IChannel>();
            foreach (var mc in device.ChannelTypes)
            {
                MonitoringChannels.Add((IChannel) mc.Clone());
            }

            WiredInputs = new ObservableCollection<IInput>();
            foreach (var i in device.WiredInputs)
            {
                // An input that is not ITalrolorInput becomes null here and is passed on as null to the
                // wrapper.
                var wiredInput = i as ITalrolorInput;
                WiredInputs.Add(new TalrolorWiredInputObservable(wiredInput));
            }

            WiredOutputs = new ObservableCollection<IOutput>();
            foreach (var o in device.WiredOutputs)
            {
                var talrolorOutput = o as ITalrolorOutput;
                // Each output wrapper receives the whole device as well as the output; an item
                // that is not ITalrolorOutput is passed as null, as with wired inputs.
                WiredOutputs.Add(new TalrolorWiredOutputObservable((IDevice)device, talrolorOutput));
            }

            // MonitoringEventGroups is the EventsFactory result for the passed-in groups combined
            // with this device's monitoring events.
            MonitoringEventGroups = EventsFactory.GetTalrolorMonitoringEventGroups(monitoringEventGroups, device.MonitoringEvents);            

            Users = new ObservableCollection<IUser>();
            foreach (var user in device.Users)
            {
                // Administrators get an AdminObservable and every other category a UserObservable;
                // both receive the partition count, for example 4 for a device with four
                // partitions, and the A1D8UserIds support value.
                var userObservable = user.Category == UserCategoryType.Administrator
                    ? new AdminObservable(user, device.Partitions.Count, device.Properties.Support.A1D8UserIds)
                    : new UserObservable(user, device.Partitions.Count, device.Properties.Support.A1D8UserIds);

                Users.Add(userObservable);
            }

            Partitions = new ObservableCollection<IPartition>();
            foreach (var partition in device.Partitions)
            {
                var observablePartition = new TalrolorPartitionObservable(partition);
                Partitions.Add(observablePartition);
            }

            WirelessInputs = new ObservableCollection<IWirelessInput>();
            foreach (var wi in device.WirelessInputs)
            {
                // Keypads are routed to the keypad factory method; every other wireless input goes
                // to the general one.
                if (wi is IWirelessKeypad)
                {
                    WirelessInputs.Add(WirelessInputObservableFactory.GetWirelessKeypadObservable(wi));
                }
                else
                {
                    WirelessInputs.Add(WirelessInputObservableFactory.GetWirelessInputObservable(wi));
                }
            }

            RemoteControllers = new ObservableCollection<IRemoteController>();
            foreach (var rce in device.RemoteControllers)
            {
                // Each controller wrapper is handed this object's Users collection, which is why
                // users are built first; if this loop ran before the Users loop, the controllers
                // would keep the empty collection from the parameterless constructor, which the
                // Users loop then replaces.
                RemoteControllers.Add(new RemoteControllerObservable(rce, Users));
            }

            WirelessOutputs = new ObservableCollection<ITalrolorWirelessOutput>();
            foreach (var wo in device.WirelessOutputs)
            {
                WirelessOutputs.Add(new TalrolorWirelessOutputObservable(device, wo));
            }

            SmartTags = new ObservableCollection<ISmartTag>();
            foreach (var stag in device.SmartTags)
            {
                // This follows the same ordering rule as remote controllers: the factory receives
                // the already filled Users collection.
                SmartTags.Add(SmartTagObservableFactory.GetSmartTagObservable(this.Users, stag));
            }


            SmartDevices = new ObservableCollection<ISmartDevice>();
            foreach (var smartDevice in device.SmartDevices)
            {
                // SmartDeviceObservableFactory chooses the wrapper type from the smart device's
                // Class.
                var sdObservable = SmartDeviceObservableFactory.Get(smartDevice);
                SmartDevices.Add(sdObservable);
            }

            // Replaces the configuration created by the parameterless constructor; rules and
            // scenes are wrapped one by one into its observable collections, keeping the device's
            // order.
            SmartHomeConfiguration = new SmartHomeConfigurationObservable();
            foreach (var rule in device.SmartHomeConfiguration.Rules)
            {
                var smartHomeRule = RuleFactory.Get(rule);
                SmartHomeConfiguration.Rules.Add(smartHomeRule);
            }
            foreach (var scene in device.SmartHomeConfiguration.Scenes)
            {
                var observableScene = SceneFactory.Get(scene);
                SmartHomeConfiguration.Scenes.Add(observableScene);
            }
        }
    }
}
