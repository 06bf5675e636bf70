/*
 * Builds an editable, change-notifying model of a transmitter device from its domain object,
 * following the same pattern as the Talrolor model. The parameterless constructor gives every
 * collection an empty instance; the device constructor then rebuilds channels, wired inputs and
 * outputs, partitions, event groups, messages and phone numbers from the device. Partitions are
 * built after wired inputs because each partition wrapper receives the WiredInputs collection.
 * Wireless inputs, wireless outputs, remote controllers, smart tags, smart devices and SMS
 * notifications are not filled from the device and stay empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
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
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    /// <summary>
    /// IsDualSim, ConfigurationWasChanged and AccessCodeLength are not set by either constructor,
    /// so they stay false and 0 until assigned.
    /// </summary>
    public class TransmitterObservableDevice : ITransmitterObservableDevice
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
        public ObservableCollection<IRemoteController> RemoteControllers { get; set; }
        public ObservableCollection<string> PhoneNumbers { get; set; }
        public ObservableCollection<string> Messages { get; set; }
        public MonitoringEventGroupsModel MonitoringEventGroups { get; set; }

        public bool IsDualSim { get; set; }
        public bool ConfigurationWasChanged { get; set; }
        public int AccessCodeLength { get; set; }

        public ObservableCollection<TransmitterSmsNotificationModel> SmsNotifications { get; set; }

        public DeviceSupportedProperties Support { get; set; }

        /// <summary>
        /// Aggregates all accesories into one collection for easy save
        /// </summary>
        public IEnumerable<WirelessDevice> AllWirelessDevices => WirelessInputs.Select(wi => wi.WirelessDevice).Concat(
            WirelessOutputs.Select(wo => wo.WirelessDevice).Concat(
            RemoteControllers.Select(rc => ((IUserAssignableWirelessDevice)rc).WirelessDevice).Concat(
            SmartTags.Select(st => ((IUserAssignableWirelessDevice)st).WirelessDevice))));

        /// <summary>
        /// Unlike the Talrolor model, SmsNotifications, PhoneNumbers and Messages also start empty
        /// here, and there is no smart home configuration.
        /// </summary>
        public TransmitterObservableDevice()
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
            SmsNotifications = new ObservableCollection<TransmitterSmsNotificationModel>();
            PhoneNumbers = new ObservableCollection<string>();
            Messages = new ObservableCollection<string>();
        }

        /// <summary>
        /// device, device.Properties and device.MonitoringEvents must be non-null, since they are
        /// read without checks. Because the wireless collections stay empty, AllWirelessDevices
        /// yields nothing for a device built here until those collections are filled.
        /// </summary>
        public TransmitterObservableDevice(ITransmitterDevice device, MonitoringEventGroupsModel monitoringEventGroups) : this()
        {
            Type = device.Type;
            Counts = device.Counts;
            Support = device.Properties.Support;

            MonitoringChannels = new ObservableCollection<IChannel>();
            foreach (var mc in device.ChannelTypes)
            {
                MonitoringChannels.Add((IChannel)mc.Clone());
            }

            WiredInputs = new ObservableCollection<IInput>();
            foreach (var i in device.WiredInputs)
            {
                // An input that is not ITransmitterWiredInput becomes null and is passed to the
                // wrapper as null.
                var wiredInput = i as ITransmitterWiredInput;
                WiredInputs.Add(new WiredInputTransmitterObservable(wiredInput));
            }

            WiredOutputs = new ObservableCollection<IOutput>();
            foreach (var o in device.WiredOutputs)
            {
                var talrolorOutput = o as ITransmitterWiredOutput;
                // Each output wrapper receives the whole device; an output that is not
                // ITransmitterWiredOutput is passed as null.
                WiredOutputs.Add(new WiredOutputTransmitterObservable(device, talrolorOutput));
            }

            Partitions = new ObservableCollection<IPartition>();
            foreach (var partition in device.Partitions)
            {
                // Each partition wrapper gets the WiredInputs collection built above; if this loop
                // ran before the inputs loop, the partitions would hold the empty collection that
                // the inputs loop then replaces.
                Partitions.Add(new PartitionTransmitterObservable(partition, WiredInputs));
            }

            // The event groups are the EventsFactory result for the passed-in groups and this
            // device's monitoring events.
            MonitoringEventGroups = EventsFactory.GetTransmitterMonitoringEventGroups(monitoringEventGroups, device.MonitoringEvents);

            Messages = new ObservableCollection<string>();

            // Messages are copied string by string into a new observable collection, so adding or
            // removing items here does not change the collection read from the device.
            foreach (var message in device.MonitoringEvents.Messages)
            {
                Messages.Add(message);
            }

            PhoneNumbers = new ObservableCollection<string>();

            // Phone numbers are copied the same way, keeping the device's order.
            foreach (var number in device.MonitoringEvents.PhoneNumbers)
            {
                PhoneNumbers.Add(number);
            }

        }
    }
}
