/*
 * Builds, identifies, clones and synchronizes device objects. Configuration-based creation reads
 * the device type from the config through the memory map service. It then passes the config, a
 * bundle of the four injected services and optional EMI extra data to DeviceFactory.
 * Identification either matches hardware identifiers against the prototypes in
 * DeviceFactory.AllDevices or maps a name string onto DeviceType. Synchronize copies monitoring
 * channels and events from an observable device back onto the original device and writes the
 * events into the configuration's DTA parameters. GetDeviceClone deep-copies a device, including
 * its configuration, by a serialize and deserialize round trip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Device.TalrolorDevice.Models;
using Application.Core.Domain.Device.Transmitters.EpxDevices.Models;
using Application.Core.Domain.Emi;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Users;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Services.DeviceBuilder;
using Application.Core.Utils;

namespace Application.Core.Services
{
    public class DeviceService : IDeviceService
    {
        /// <summary>
        /// The four injected services are bundled by GetDeviceBuilderBasicInputData for every
        /// factory build; the wireless and smart device services are also handed directly to
        /// ConfigExtraData.LoadEmi.
        /// </summary>
        private readonly IWirelessDeviceService _wirelessDeviceService;
        private readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Used both to deep-copy TALROLOR monitoring events in GetDeviceClone and to produce the
        /// bytes stored in the DTA pool during event synchronization.
        /// </summary>
        private readonly IBinarySerializeService _serializeService;
        private readonly ISmartDeviceService _smartDeviceService;
        public DeviceService(
            IWirelessDeviceService wirelessDeviceService,
            IMemoryMapService memoryMapService,
            IBinarySerializeService serializeService,
            ISmartDeviceService smartDeviceService)
        {
            _wirelessDeviceService = wirelessDeviceService;
            _memoryMapService = memoryMapService;
            _serializeService = serializeService;
            _smartDeviceService = smartDeviceService;
        }
        
        /// <summary>
        /// The type is read from the EMI's own config, and the wireless and smart device data are
        /// loaded from the EMI before the factory runs, so the builder receives both; the list that
        /// LoadEmi returns is dropped here, while the import overload hands it back to the caller.
        /// </summary>
        public IDevice CreateNewDevice(EmiConfig emiConfig, AuthorizationType authorizationType, bool allowUnsupported = false)
        {
            var type = GetDeviceType(emiConfig.Config);
            var extraData = new ConfigExtraData();
            extraData.LoadEmi(type, emiConfig, _wirelessDeviceService, _smartDeviceService);
            // The null-conditional chain leaves SmartHomeConfiguration null when the EMI has no
            // extra data or no JSON configuration, instead of throwing.
            extraData.SmartHomeConfiguration = emiConfig.ExtraData?.JsonConfiguration?.SmartHomeConfiguration;
            var device = DeviceFactory.CreateDevice(GetDeviceBuilderBasicInputData(), emiConfig.Config, type, extraData, allowUnsupported);
            // The factory call takes no authorization type, so it is set on the finished device.
            device.AuthorizationType = authorizationType;
            return device;
        }

        /// <summary>
        /// The device type comes from the target config, while the extra data is loaded from the
        /// EMI being imported.
        /// </summary>
        public IDevice CreateNewDeviceWithImport(Config config, EmiConfig emiConfigToImport, AuthorizationType authorizationType, out List<Domain.WirelessDevices.WirelessDevice> unsupportedDevices)
        {
            var type = GetDeviceType(config);
            var extraData = new ConfigExtraData();
            var unsupported = extraData.LoadEmi(type, emiConfigToImport, _wirelessDeviceService, _smartDeviceService);

            var builderBasicData = GetDeviceBuilderBasicInputData();
            // The type was already read from the target config before this merge, so the build
            // keeps the target's type even if the imported config carries a different one.
            config.Merge(emiConfigToImport.Config, false);
            var device = DeviceFactory.CreateDevice(builderBasicData, config, type, extraData);
            // The out parameter is assigned only after the factory has returned, so a factory
            // exception leaves the caller without a list.
            unsupportedDevices = unsupported;
            device.AuthorizationType = authorizationType;
            return device;
        }

        public IDevice CreateNewDevice(Config config, bool allowUnsupported = false)
        {
            var type = GetDeviceType(config);
            var device = DeviceFactory.CreateDevice(GetDeviceBuilderBasicInputData(), config, type);
            
            var talrolorDevice = device as ITalrolorDevice;
            if (talrolorDevice != null)
            {
                // The administrator's code length follows the user code length stored in the
                // config, and its partition count follows the device's partition count from the
                // factory.
                var userCodeLength = _memoryMapService.GetParam<TalrolorUserCodeLength>(config).Value;
                // A new TALROLOR device always starts with one administrator covering every partition
                // of the device.
                talrolorDevice.Users.Add(UserFactory.GetAdministrator(device.Counts.Partitions, userCodeLength));
            }
            return device;
        }

        /// <summary>
        /// The factory builds the device from the input model; the identity fields and the
        /// authorization type are copied onto it afterwards.
        /// </summary>
        public IDevice CreateNewDevice(Models.CreateNewDeviceInputData inputModel)
        {
            var device = DeviceFactory.CreateDevice(GetDeviceBuilderBasicInputData(), inputModel);
            device.SerialNumber = inputModel.SerialNumber;
            device.Firmware = inputModel.Firmware;
            device.Hardware = inputModel.Hardware;
            device.AuthorizationType = inputModel.AuthorizationType;
            return device;
        }
        
        public IDevice CreateNewDevice(DeviceType type)
        {
            return DeviceFactory.GetBlankDevice(type, true);
        }
        
        /// <summary>
        /// Same flow as the input-model overload above, but the DeviceSnapL collection is also
        /// passed to the factory.
        /// </summary>
        public IDevice CreateNewDevice(Models.CreateNewDeviceInputData inputModel, ICollection<DeviceSnapL> devices)
        {
            var device = DeviceFactory.CreateDevice(GetDeviceBuilderBasicInputData(), inputModel, devices);
            device.SerialNumber = inputModel.SerialNumber;
            device.Firmware = inputModel.Firmware;
            device.Hardware = inputModel.Hardware;
            device.AuthorizationType = inputModel.AuthorizationType;
            return device;
        }

        /// <summary>
        /// The device type is stored in the config as a memory map parameter; every Config-based
        /// creation path in this class relies on this lookup.
        /// </summary>
        public DeviceType GetDeviceType(Config config)
        {
            return _memoryMapService.GetParam<TalrolorDeviceType>(config).Type;
        }

        public DeviceType GetDeviceTypeUsingBasicInfo(string strProdId, string strProdVer, string strSoftModules,
            string strFlash)
        {
            // Any null identifier gives DeviceType.None before conversion; no conversion exception
            // is caught here, unlike the IDevice-returning string overload.
            if (strProdId == null || strProdVer == null || strSoftModules == null || strFlash == null)
            {
                return DeviceType.None;
            }
            
            var device = GetDeviceUsingBasicInfo(strProdId.HexToUInt(), strProdVer.HexToUInt(),
                strSoftModules.HexToUInt(), strFlash.HexToUInt());

            // A null device, meaning no hardware match, maps to DeviceType.None.
            return device?.Type ?? DeviceType.None;
        }

        public DeviceType GetDeviceTypeUsingBasicInfo(uint strProdId, uint strProdVer, uint strSoftModules,
            uint strFlash)
        {
            // Only supported devices are considered, because alsoUnsupported keeps its default of
            // false.
            var device = GetDeviceUsingBasicInfo(strProdId, strProdVer, strSoftModules, strFlash);

            return device?.Type ?? DeviceType.None;
        }

        /// <summary>
        /// Lower-cased input is compared with names that cannot be enum identifiers because they
        /// contain spaces or punctuation; anything else goes to a case-insensitive Enum.Parse, so
        /// "epx400" yields DeviceType.EPX400.
        /// </summary>
        public DeviceType GetDeviceTypeFromString(string device)
        {
            try
            {
                if (device.ToLowerInvariant().Equals("active guard"))
                {
                    return DeviceType.ActiveGuard;
                }

                if (device.ToLowerInvariant().Equals("active track"))
                {
                    return DeviceType.ActiveTrack;
                }

                if (device.ToLowerInvariant().Equals("active track 2"))
                {
                    return DeviceType.ActiveTrack2;
                }

                if (device.ToLowerInvariant().Equals("active track basic+"))
                {
                    return DeviceType.ActiveTrackBP;
                }

                if (device.ToLowerInvariant().Equals("gd30.2"))
                {
                    return DeviceType.GD30v2;
                }

                // Enum.Parse also accepts numeric text, so a digit string parses to that numeric
                // value even when no named member has it.
                var deviceType = (DeviceType)Enum.Parse(typeof(DeviceType), device, true);
                return deviceType;
            }
            catch
            {
                return DeviceType.None;
            }
        }

        public IDevice GetDeviceUsingBasicInfo(string strProdId, string strProdVer, string strSoftModules, string strFlash, bool alsoUnsupported = false)
        {
            IDevice currentDevice = null; 
            // Conversion and lookup errors are swallowed, so a caller sees the same null for
            // unparsable strings as for hardware that matches no device.
            try
            {
                currentDevice = GetDeviceUsingBasicInfo(strProdId.HexToUInt(), strProdVer.HexToUInt(),
                    strSoftModules.HexToUInt(), strFlash.HexToUInt(), alsoUnsupported);
            }
            catch
            {
                // ignored
            }
            return currentDevice;
        }

        /// <summary>
        /// Devices are scanned in AllDevices order, and the first one whose hardware descriptor
        /// matches wins; unsupported prototypes are skipped unless alsoUnsupported is true.
        /// </summary>
        public IDevice GetDeviceUsingBasicInfo(uint strProdId, uint strProdVer, uint strSoftModules, uint strFlash, bool alsoUnsupported = false)
        {
            IDevice currentDevice = null;
            var hardware = new DeviceHardware(strProdId, strProdVer, strSoftModules, strFlash);
            var devices = DeviceFactory.AllDevices;
            foreach (var device in devices)
            {
                if ((device.Supported || alsoUnsupported) && device.Properties.Hardware.Matches(hardware))
                {
                    // A fresh instance of the matching runtime type is returned instead of the
                    // shared prototype from AllDevices; this requires a public parameterless
                    // constructor.
                    currentDevice = (IDevice)Activator.CreateInstance(device.GetType());
                    break;
                }
            }
            return currentDevice;
        }
        
        /// <summary>
        /// Versions 0 and 1 give 1024, version 2 gives 4096, and any other value, such as 3 or -1,
        /// gives 0.
        /// </summary>
        public uint GetEfifoSyslogPageSize(int efifoVersion)
        {
            uint pageSize;
            switch (efifoVersion)
            {
                case 2:
                    pageSize = 4096;
                    break;
                case 0:
                case 1:
                    pageSize = 1024;
                    break;
                default:
                    pageSize = 0;
                    break;
            }

            return pageSize;
        }

        public void Synchronize(IDevice originalDevice, IObservableDevice observableDevice)
        {
            // A null on either side makes synchronization a no-op.
            if (originalDevice == null || observableDevice == null)
            {
                return;
            }
            
            // Channels and events are synchronized separately; the event step reads neither the
            // channels nor anything this call changes.
            SynchronizeMonitoringChannels(originalDevice, observableDevice);
            SynchronizeMonitoringEvents(originalDevice, observableDevice);
        }

        public IDevice GetDeviceClone(IDevice baseDevice)
        {
            // The clone starts as a blank device of the same type, so the family-specific branches
            // below match whenever the base is a TALROLOR or transmitter device.
            var clone = DeviceFactory.GetBlankDevice(baseDevice.Type, false);
            clone.AuthorizationType = baseDevice.AuthorizationType;
            // Each collection element is copied with Clone() and cast with as, so an element whose
            // Clone returns another type becomes a null entry.
            clone.ChannelTypes = baseDevice.ChannelTypes.Select(e => e.Clone() as IChannel).ToList();
            // The config is deep-copied by a memory map round trip in GetConfigClone.
            clone.Config = GetConfigClone(baseDevice.Config);
            clone.Modules = new DeviceModules(baseDevice.Modules);
            clone.SerialNumber = baseDevice.SerialNumber;
            if (clone is ITalrolorDevice cloneTalrolor && baseDevice is ITalrolorDevice talrolorDevice)
            {
                // TALROLOR monitoring events are copied by a binary serialize and deserialize
                // round trip instead of Clone.
                var data = _serializeService.Serialize(talrolorDevice.MonitoringEvents, true, true);

                cloneTalrolor.MonitoringEvents =
                    _serializeService.Deserialize<TalrolorMonitoringEvents>(data, true);
                cloneTalrolor.Partitions = talrolorDevice.Partitions.Select(e => e.Clone() as Domain.Partitions.TalrolorPartition).ToList();
                cloneTalrolor.RemoteControllers = talrolorDevice.RemoteControllers.Select(e => e.Clone() as Domain.RemoteController.RemoteController).ToList();
                cloneTalrolor.SmartDevices = talrolorDevice.SmartDevices.Select(e => e.Clone() as Domain.SmartDevices.SmartDevice).ToList();
                cloneTalrolor.SmartTags = talrolorDevice.SmartTags.Select(e => e.Clone() as Domain.SmartTag.SmartTag).ToList();
                cloneTalrolor.Users = talrolorDevice.Users.Select(e => e.Clone() as User).ToList();
                cloneTalrolor.WirelessInputs = talrolorDevice.WirelessInputs.Select(e => e.Clone() as Domain.Inputs.WirelessInput).ToList();
                cloneTalrolor.WirelessOutputs =
                    talrolorDevice.WirelessOutputs.Select(e => e.Clone() as Domain.Outputs.WirelessOutput).ToList();
                // SmartHomeConfiguration is assigned, not cloned.
                cloneTalrolor.SmartHomeConfiguration = talrolorDevice.SmartHomeConfiguration;
            }
            else if (clone is ITransmitterDevice cloneTransmitter && baseDevice is ITransmitterDevice transmitterDevice)
            {
                cloneTransmitter.Partitions = transmitterDevice.Partitions
                    .Select(e => e.Clone() as Domain.Partitions.TransmitterPartition)
                    .ToList();
                cloneTransmitter.MonitoringEvents = transmitterDevice.MonitoringEvents
                    .Clone() as TransmitterMonitoringEvents;
            }

            // Wired inputs and outputs are copied for every device type, after the family-specific
            // branch.
            clone.WiredInputs = baseDevice.WiredInputs.Select(e => e.Clone() as Domain.Inputs.IInput).ToList();
            clone.WiredOutputs = baseDevice.WiredOutputs.Select(e => e.Clone() as Domain.Outputs.IOutput).ToList();
            
            return clone;
        }

        public IList<IDevice> GetAllSupportedDevices()
        {
            // The returned list holds the shared prototype instances from AllDevices, not fresh
            // instances as GetDeviceUsingBasicInfo returns.
            IList<IDevice> supportedDevices = new List<IDevice>();
            var devices = DeviceFactory.AllDevices;
            foreach (var device in devices)
            {
                if (device.Supported) { supportedDevices.Add(device); }
            }
            return supportedDevices;
        }

        /// <summary>
        /// blankContent is parsed as JSON by a new JsonSerializeService into the concrete class for
        /// the selected type; each type without a case here throws NotSupportedDeviceException.
        /// </summary>
        public IDevice DeserializeDevice(DeviceType selectedDeviceType, string blankContent)
        {
            var serializeModule = new JsonSerializeService();

            IDevice device;
            switch (selectedDeviceType)
            {
                case DeviceType.TALROLOR300W:
                    device = serializeModule.Deserialize<Talrolor300w>(blankContent);
                    break;
                case DeviceType.TALROLOR200NB:
                    device = serializeModule.Deserialize<Talrolor200nb>(blankContent);
                    break;
                case DeviceType.TALROLOR230NWB:
                    device = serializeModule.Deserialize<Talrolor230nwb>(blankContent);
                    break;
                case DeviceType.EPX400:
                    device = serializeModule.Deserialize<Epx400>(blankContent);
                    break;
                case DeviceType.EPX400XC:
                    device = serializeModule.Deserialize<Epx400xC>(blankContent);
                    break;
                case DeviceType.LX20B:
                    device = serializeModule.Deserialize<Lx20B>(blankContent);
                    break;
                case DeviceType.LX2NB:
                    device = serializeModule.Deserialize<Lx2NB>(blankContent);
                    break;
                default:
                    throw new NotSupportedDeviceException(selectedDeviceType);
            }

            return device;
        }

        public void SynchronizeMonitoringEvents(IDevice originalDevice, IObservableDevice observableDevice)
        {
            if (originalDevice is ITalrolorDevice originalTalrolor)
            {
                if (observableDevice is ITalrolorObservableDevice observableTalrolor)
                {
                    // TALROLOR events are rebuilt from the observable's event groups and then
                    // binary-serialized for storage.
                    originalTalrolor.MonitoringEvents = EventsFactory.GetTalrolorMonitoringEvents(observableTalrolor.MonitoringEventGroups);
                    var data = _serializeService.Serialize(originalTalrolor.MonitoringEvents, true, true);
                    
                    // Clearing DtaParams removes every existing DTA parameter, so afterwards the
                    // serialized events at index 0 are the only one.
                    originalDevice.Config.DtaParams.Clear();
                    var dtaParam = new DtaParam(0);
                    // The pool entry is sized exactly to the serialized data, so allocated and
                    // used byte counts are equal.
                    dtaParam.SetValue(new DtaParamInPool
                    {
                        AllocatedBytes = data.Length,
                        UsedBytes = data.Length,
                        Data = data
                    });
                    originalDevice.Config.DtaParams.Add(dtaParam);
                    // A TALROLOR device never falls through to the transmitter branch below.
                    return;
                }
            }
            
            // Reached for non-TALROLOR devices, or when a TALROLOR device is paired with a
            // non-TALROLOR observable.
            if (originalDevice is ITransmitterDevice originalTransmitter)
            {
                if (observableDevice is ITransmitterObservableDevice observableTransmitter)
                {
                    var config = originalTransmitter.Config;
                    // The six transmitter DTA parameters are read before the events are rebuilt;
                    // event list, monitoring, status and SMS notifications are parallel lists
                    // indexed by the event's position in eventList.
                    var eventList = _memoryMapService.GetDtaParam<TransmitterEventList>(config);
                    var eventMessages = _memoryMapService.GetDtaParam<TransmitterEventMessages>(config);
                    var eventStatus = _memoryMapService.GetDtaParam<TransmitterEventStatus>(config);
                    var eventSmsNotifications = _memoryMapService.GetDtaParam<TransmitterEventSmsNotificationsDtaParam>(config);
                    var eventMonitoring = _memoryMapService.GetDtaParam<TransmitterEventMonitoring>(config);
                    var eventPhoneNumbers = _memoryMapService.GetDtaParam<TransmitterEventPhoneNumbers>(config);
                    
                    originalTransmitter.MonitoringEvents =
                        EventsFactory.GetTransmitterMonitoringEvents(observableTransmitter);

                    // Phone numbers and messages are replaced wholesale from the rebuilt events
                    // and written back immediately.
                    eventPhoneNumbers.Messages.Clear();
                    foreach (var phoneNumber in originalTransmitter.MonitoringEvents.PhoneNumbers)
                    {
                        eventPhoneNumbers.Messages.Add(phoneNumber);
                    }
                    _memoryMapService.SetDtaParam(config, eventPhoneNumbers, true);
                    
                    eventMessages.Messages.Clear();
                    foreach (var message in originalTransmitter.MonitoringEvents.Messages)
                    {
                        eventMessages.Messages.Add(message);
                    }
                    _memoryMapService.SetDtaParam(config, eventMessages, true);
                    
                    // Each event is matched in eventList by type and number; a missing one is
                    // appended, and existing entries not found among the rebuilt events stay as
                    // they were.
                    foreach (var ev in originalTransmitter.MonitoringEvents.Events)
                    {
                        var dtaEvent = eventList.Events.FirstOrDefault(
                            e => e.EventType == ev.EventType && e.EventNumber == ev.Number);
                        var index = 0;
                        if (dtaEvent == null)
                        {
                            dtaEvent = new MonitoringEventBase
                            {
                                EventNumber = ev.Number, EventType = ev.EventType
                            };
                            eventList.Events.Add(dtaEvent);
                            index = eventList.Events.Count - 1;
                        }
                        else
                        {
                            index = eventList.Events.IndexOf(dtaEvent);
                        }

                        // The parallel lists are padded with defaults up to the event's index; for
                        // example, an event appended at index 3 to a monitoring list of 2 entries
                        // adds two defaults to reach count 4.
                        while (eventMonitoring.MonitoringEvents.Count <= index)
                        {
                            eventMonitoring.MonitoringEvents.Add(
                                new TransmitterEventMonitoring.TransmitterEventMonitoringEvent());
                        }
                        var eventMonitoringEvent = eventMonitoring.MonitoringEvents.ElementAt(index);
                        eventMonitoringEvent.IsCellularNetwork = ev.IsCellularNetworkMonitoring;
                        eventMonitoringEvent.IsEthernet = ev.IsEthernetMonitoring;
                        eventMonitoringEvent.IsSms = ev.IsSmsMonitoring;
                        eventMonitoringEvent.IsSkipInitialState = ev.IsSkipInitialStateInMonitoring;

                        while (eventSmsNotifications.Notifications.Count <= index)
                        {
                            eventSmsNotifications.Notifications.Add(new TransmitterEventSmsNotifications
                                {
                                    Notifications = new List<TransmitterEventSmsNotification>()
                                });
                        }

                        // The event's SMS notification list is assigned to the slot directly
                        // rather than copied item by item.
                        eventSmsNotifications.Notifications.ElementAt(index).Notifications = ev.SmsNotifications;
                        
                        while (eventStatus.MessageNumbers.Count <= index)
                        {
                            // Padding slots get message number 0 until an event with that index
                            // overwrites them.
                            eventStatus.MessageNumbers.Add(0);
                        }

                        eventStatus.MessageNumbers[index] = ev.StatusMessageIndex;
                    }
                    // The four index-linked lists are written back only after every event has been
                    // placed, so their positions stay aligned.
                    _memoryMapService.SetDtaParam(config, eventList, true);
                    _memoryMapService.SetDtaParam(config, eventMonitoring, true);
                    _memoryMapService.SetDtaParam(config, eventStatus, true);
                    _memoryMapService.SetDtaParam(config, eventSmsNotifications, true);
                }
            }
        }

        private void SynchronizeMonitoringChannels(IDevice originalDevice, IObservableDevice observableDevice)
        {
            // The original's channel collection is replaced by clones of the observable's
            // monitoring channels, wrapped in a new ObservableCollection.
            originalDevice.ChannelTypes = new ObservableCollection<IChannel>(observableDevice
                .MonitoringChannels.Select(c => c.Clone() as IChannel));
        }

        private Config GetConfigClone(Config backupConfig)
        {
            // Serializing through the memory map service and deserializing yields an independent
            // Config instance.
            var data = _memoryMapService.Serialize(backupConfig, 0);
            return _memoryMapService.Deserialize(data, false, DeviceType.None);
        }

        /// <summary>
        /// Required modules come from channel types and, for TALROLOR devices, from the radio types
        /// of wireless devices in smart tags, remote controllers, and wireless inputs and outputs.
        /// </summary>
        public DeviceModules GetConfigRequiredModules(IDevice device)
        {
            var modules = new DeviceModules();

            if (device.ChannelTypes.Any(c => c.Type == ChannelType.CellularNetwork
                || c.Type == ChannelType.CellularNetwork))
                modules.Add(DeviceModule.GSM_MODEM);
            if (device.ChannelTypes.Any(c => c.Type == ChannelType.PstnModem))
                modules.Add(DeviceModule.MIPSTN);
            if (device.ChannelTypes.Any(c => c.Type == ChannelType.DedicatedModem))
                modules.Add(DeviceModule.MIDEDICATED);

            if (device is ITalrolorDevice talrolorDevice)
            {
                // The concatenation is a lazy query, so each Any call below enumerates all four
                // collections again.
                var wirelessDevices = talrolorDevice.SmartTags.Select(s => s.WirelessDevice)
                        .Concat(talrolorDevice.RemoteControllers.Select(r => r.WirelessDevice))
                        .Concat(talrolorDevice.WirelessInputs.Select(wi => wi.WirelessDevice))
                        .Concat(talrolorDevice.WirelessOutputs.Select(wo => wo.WirelessDevice));

                if (wirelessDevices.Any(d => d.RadioType == Domain.WirelessDevices.RadioType.Radio433))
                {
                    modules.Add(DeviceModule.RADIO_433);
                }

                if (wirelessDevices.Any(d => d.RadioType == Domain.WirelessDevices.RadioType.Radio868))
                {
                    modules.Add(DeviceModule.RADIO_868);
                }
            }

            return modules;
        }

        /// <summary>
        /// Passes whenever the connected device lacks extension-module support; otherwise every
        /// module that the config requires must be present, so a PSTN channel needing MIPSTN fails
        /// against a device without it.
        /// </summary>
        public bool CheckConfigRequiredModules(IDevice configDevice, IDevice connectedDevice)
        {
            var valid = true;
            if (connectedDevice.Properties.Support.ExtensionModules)
            {
                var requriedModules = GetConfigRequiredModules(configDevice);
                valid = connectedDevice.Modules.ContainsAll(requriedModules);
            }

            return valid;
        }

        /// <summary>
        /// A new bundle holding the same four injected services is built for each factory call.
        /// </summary>
        private DeviceBuilderBasicInputData GetDeviceBuilderBasicInputData()
        {
            return new DeviceBuilderBasicInputData
            {
                MemoryMapService = _memoryMapService,
                SerializeService = _serializeService,
                SmartDeviceService = _smartDeviceService,
                WirelessDeviceService = _wirelessDeviceService
            };
        }
    }
}
