/*
 * Builds the catalogue of monitoring events that a TALROLOR300W control panel can report, grouped
 * for display and for notification settings. GetEvents is the entry point. It casts the device to
 * ITalrolorDevice and chains the group getters into one EventsGroupsBuilder. Most of those getters
 * live in TALROLOREventsFactoryBase, and they call back into the overrides here, which fill in the
 * model-specific event lists. Each event model pairs a localized resource name with a
 * MonitoringEventBase of type and index. It can also carry a smart-home event name and detail.
 * Per-zone lists are sized from device.Counts.Zones.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Zone;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
    /// <summary>
    /// Specializes the shared TALROLOR factory for the 300W model by overriding group descriptions,
    /// the reported device type and the event lists that differ from the base.
    /// </summary>
    public class TALROLOR300WEventsFactory : TALROLOREventsFactoryBase
    {
        /// <summary>
        /// Supplies the 300W-specific text that GetEventsOfEmergencyEventsGroup passes as the
        /// emergency group's description.
        /// </summary>
        protected override string EventsOfEmergencyEventsGroupDescription
        {
            get { return Resource.EventsOfEmergencyEventsGroupDescription300W; }
        }

        /// <summary>
        /// Supplies the 300W-specific description text for the information events group built by
        /// the base class.
        /// </summary>
        protected override string InformationEventsGroupDescription
        {
            get { return Resource.InformationEventsGroupDescription300W; }
        }
        /// <summary>
        /// Identifies this factory as the one for DeviceType.TALROLOR300W.
        /// </summary>
        public override DeviceType Type
        {
            get { return DeviceType.TALROLOR300W; }
        }

        /// <summary>
        /// Returns the full grouped event catalogue for a device, or null when the device is not an
        /// ITalrolorDevice.
        /// </summary>
        public override MonitoringEventGroupsModel GetEvents(IDevice device)
        {
            // Counts is read before the type check, so a null device fails here rather than
            // reaching the null return below.
            var counts = device.Counts;

            var zonesPowerState = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < counts.Partitions; i++)
            {
                zonesPowerState.Add(new List<TalrolorMonitoringEventModel>());
            }
            var wiredOutputsPowerState = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < counts.WiredOutputs; i++)
            {
                wiredOutputsPowerState.Add(new List<TalrolorMonitoringEventModel>());
            }
            var wiredZonesPowerState = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < counts.Zones; i++)
            {
                wiredZonesPowerState.Add(new List<TalrolorMonitoringEventModel>());
            }
            var talrolorDevice = device as ITalrolorDevice;
            // A device of another kind yields null instead of an exception, so callers must handle
            // a missing result.
            if (talrolorDevice == null) return null;
            // Groups are passed to the builder in this fixed sequence, from detector alarms
            // through to information events. Each getter receives the same cast device, so
            // per-device counts are read consistently across groups.
            return
                new EventsGroupsBuilder().AddGroups(GetAlarmFromDetectorsEventsGroup(talrolorDevice))
                    .AddGroups(GetDetectorsTamperEventsGroup(talrolorDevice))
                    .AddGroups(GetOutputsEventsGroup(talrolorDevice))
                    .AddGroups(GetControlPanelPowerEventsGroup(talrolorDevice))
                    .AddGroups(GetDetectorsStateEventsGroup(talrolorDevice))
                    .AddGroups(GetPartitionEventsGroup(talrolorDevice))
                    .AddGroups(GetEventsOfEmergencyEventsGroup(talrolorDevice))
                    .AddGroups(GetControlPanelStatesEventsGroup(talrolorDevice))
                    .AddGroups(GetCommunicationWithMonitoringCenterEventsGroup(talrolorDevice))
                    .AddGroups(GetInformationEventsGroup(talrolorDevice))
                    .Build();
        }

        /// <summary>
        /// Combines the wired and wireless output-on events into one list, with wired outputs
        /// first. The list returned by EventsWiredOutputsOn is extended in place and returned as
        /// the result.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsOutputsOn(ITalrolorDevice device)
        {
            var result = EventsWiredOutputsOn(device);
            result.AddRange(EventsWirelessOutputsOn(device));

            return result;
        }
        /// <summary>
        /// Mirrors EventsOutputsOn for output-off events: the wired entries come first, then the
        /// wireless entries appended to the same list.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsOutputsOff(ITalrolorDevice device)
        {
            var result = EventsWiredOutputsOff(device);
            result.AddRange(EventsWirelessOutputsOff(device));

            return result;
        }
        /// <summary>
        /// Nothing is added to the builder before Build, so this model contributes no peripheral
        /// events of its own.
        /// </summary>
        protected override List<MonitoringEventGroupModel> GetPeripheralsEventsGroup(ITalrolorDevice device)
        {
            return new EventsGroupsBuilder()
                .Build();
        }
        /// <summary>
        /// Builds a single emergency group under the shared group title, described with the 300W
        /// text from EventsOfEmergencyEventsGroupDescription. Keypad alarms, auxiliary outputs and
        /// keyswitch alarms are appended to it in that order.
        /// </summary>
        protected override List<MonitoringEventGroupModel> GetEventsOfEmergencyEventsGroup(
            ITalrolorDevice device)
        {
            return new EventsGroupsBuilder().AddGroup(Resource.EventsOfEmergencyEventsGroup,
                EventsOfEmergencyEventsGroupDescription)
                .AddEvents(EventsKeypadAlarms(device))
                .AddEvents(EventsAuxOutputs(device))
                .AddEvents(EventsKeyswitchAlarms(device))
                .Build();
        }

        /// <summary>
        /// Lists the two notification events this model offers as information events, startup and
        /// clip. They are told apart by their notification index, 0 and 5.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsInformation(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            result.Add(new TalrolorMonitoringEventModel
              {
                  Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__STARTUP,
                  DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 0),
                  SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "STARTUP" }
              });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CLIP,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 5),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "CLIP" }
            });

            return result;
        }

        /// <summary>
        /// Produces the input power failure events: one leading entry, then one entry per zone.
        /// Every entry is excluded from monitoring; the per-zone entries are also excluded from SMS
        /// notification.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsDetectorsBatteryFailureSms(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            // This leading entry uses index 1, the same type and index as the first per-zone
            // entry, but it sets neither smart-home event nor IsSmsNotificationEvent.
            var talrolorMonitoringEventModel = new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_INPUT_POWER_FAILURE,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerFailure, 1),
                MonitoringGroupType = MonitoringGroupType.Event,
                IsMonitoringEvent = false
            };
            result.Add(talrolorMonitoringEventModel);

            // Zone indexes are 1-based. For example, Zones = 3 gives entries with indexes 1, 2 and
            // 3, and smart-home details "1", "2" and "3", so the method returns four items in
            // total. With zero zones only the leading entry is returned.
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                var talrolorMonitoringEventModel1 = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_POWER_FAILURE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerFailure, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.Event,
                    IsMonitoringEvent = false,
                    IsSmsNotificationEvent = false,
                    SmartHomeZoneEvent = new ZoneEvent { Name = "BATTERY_FAILURE", Detail = (i + 1).ToString() },
                    SmartHomeTalrolorEvent = new TalrolorEvent { Name = "INPUT_POWER_FAILURE", Detail = (i + 1).ToString() }
                };
                result.Add(talrolorMonitoringEventModel1);
            }

            return result;
        }

        /// <summary>
        /// Lists the notification and state events about the panel's links. They are time update,
        /// configuration change, the GSM, GPRS, Ethernet and Wi-Fi watchdogs, and jamming start and
        /// end.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 1),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "TIME_UPDATE_OLD" }
            });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 4),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "CONFIG_CHANGED" }
            });

            // Unlike its neighbours, the GSM watchdog entry sets no SmartHomeTalrolorEvent, so it
            // has no smart-home event name attached.
            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 6)
            });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 7),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "CELLULAR_WATCHDOG" }
            });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventState__StateGeneral__ETH_WATCHDOG,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 26),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "ETH_WATCHDOG" }
            });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventState__StateGeneral__WIFI_WATCHDOG,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 27),
                SmartHomeTalrolorEvent = new TalrolorEvent { Name = "NOTIFICATION", Detail = "WIFI_WATCHDOG" }
            });

            // Jamming begin and end share index 8 and differ only by event type, StateBegin versus
            // StateEnd. Their smart-home details match each other character for character.
            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_STATE_BEGIN__States__JAMMING,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 8),
                SmartHomeTalrolorEvent = new TalrolorEvent
                {
                    Name = "STATE_BEGIN",
                    Detail = "JAMMING "
                }
            });

            result.Add(new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_STATE_END__States__JAMMING,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 8),
                SmartHomeTalrolorEvent = new TalrolorEvent
                {
                    Name = "STATE_END",
                    Detail = "JAMMING "
                }
            });
            return result;
        }

        /// <summary>
        /// Restore counterpart of EventsDetectorsBatteryFailureSms. It has the same layout of one
        /// leading entry with index 1 followed by one entry per zone, but uses InputPowerRestore
        /// and the BATTERY_RESTORE zone event.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsDetectorsBatteryRestoreSms(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            var talrolorMonitoringEventModel = new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_INPUT_POWER_RESTORE,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerRestore, 1),
                MonitoringGroupType = MonitoringGroupType.Event,
                IsMonitoringEvent = false
            };
            result.Add(talrolorMonitoringEventModel);

            // As in the failure list, zone i gets index and detail i + 1. The smart-home names are
            // BATTERY_RESTORE and INPUT_POWER_RESTORE.
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                var talrolorMonitoringEventModel1 = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_POWER_RESTORE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerRestore, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.Event,
                    IsMonitoringEvent = false,
                    IsSmsNotificationEvent = false,
                    SmartHomeZoneEvent = new ZoneEvent { Name = "BATTERY_RESTORE", Detail = (i + 1).ToString() },
                    SmartHomeTalrolorEvent = new TalrolorEvent { Name = "INPUT_POWER_RESTORE", Detail = (i + 1).ToString() }
                };
                result.Add(talrolorMonitoringEventModel1);
            }

            return result;
        }

        /// <summary>
        /// Produces the detector communication-lost events in the same shape as the battery lists:
        /// one leading entry with index 1, then one entry per zone. All of them are excluded from
        /// monitoring.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsDetectorsCommunicationLostSms(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            var talrolorMonitoringEventModel1 = new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_INPUT_LOST,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLost, 1),
                MonitoringGroupType = MonitoringGroupType.Event,
                IsMonitoringEvent = false
            };
            result.Add(talrolorMonitoringEventModel1);

            // Each zone entry pairs the zone-level COMMUNICATION_LOST name with the panel-level
            // INPUT_LOST name, using the 1-based zone number as detail.
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                var talrolorMonitoringEventModel = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_LOST,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLost, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.Event,
                    IsMonitoringEvent = false,
                    IsSmsNotificationEvent = false,
                    SmartHomeZoneEvent = new ZoneEvent { Name = "COMMUNICATION_LOST", Detail = (i + 1).ToString() },
                    SmartHomeTalrolorEvent = new TalrolorEvent { Name = "INPUT_LOST", Detail = (i + 1).ToString() }
                };
                result.Add(talrolorMonitoringEventModel);
            }
            return result;
        }

        /// <summary>
        /// Restore counterpart of EventsDetectorsCommunicationLostSms. It uses InputRestore with
        /// the same leading entry and per-zone layout.
        /// </summary>
        protected override List<MonitoringEventModelBase> EventsDetectorsCommunicationRestoreSms(ITalrolorDevice device)
        {
            var result = new List<MonitoringEventModelBase>();

            var talrolorMonitoringEventModel1 = new TalrolorMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_INPUT_RESTORE,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputRestore, 1),
                MonitoringGroupType = MonitoringGroupType.Event,
                IsMonitoringEvent = false
            };
            result.Add(talrolorMonitoringEventModel1);

            // Zone entries here carry COMMUNICATION_RESTORE and INPUT_RESTORE and are excluded
            // from both monitoring and SMS notification.
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                var talrolorMonitoringEventModel = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_RESTORE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputRestore, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.Event,
                    IsMonitoringEvent = false,
                    IsSmsNotificationEvent = false,
                    SmartHomeZoneEvent = new ZoneEvent { Name = "COMMUNICATION_RESTORE", Detail = (i + 1).ToString() },
                    SmartHomeTalrolorEvent = new TalrolorEvent { Name = "INPUT_RESTORE", Detail = (i + 1).ToString() }
                };
                result.Add(talrolorMonitoringEventModel);
            }

            return result;
        }
    }
}
