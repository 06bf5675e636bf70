/*
 * Moves channel settings between a device's flat event list and an editable tree of event groups,
 * in both directions. When reading, each device event is indexed by the id
 * `MonitoringEventBase.GetId` builds from its type and number. The tree is then walked depth
 * first, subgroups before a group's own events, and each model whose `DeviceEvent.Id` matches a
 * key gets that device event's settings. When writing, the tree is walked the same way and each
 * model of the right type adds to a dictionary keyed by its device event id, whose values become
 * the new device event list. No state is kept between calls; the only shared object is the
 * dictionary handed down the recursion.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.DataContext;

namespace Application.Core.Factories
{
    /// <summary>
    /// Copies channel settings between device event lists and editable event group trees, in both
    /// directions, for TALROLOR devices and transmitters.
    /// </summary>
    public static class EventsFactory
    {
        /// <summary>
        /// The groups are changed in place and the same instance is returned, so the caller's tree
        /// already holds the new settings even if the result is ignored.
        /// </summary>
        public static MonitoringEventGroupsModel GetTalrolorMonitoringEventGroups(MonitoringEventGroupsModel monitoringEventGroups, TalrolorMonitoringEvents monitoringEvents)
        {
            var eventsByTypeAndNumber = new Dictionary<ushort, TalrolorMonitoringEvent>();
            foreach (var _event in monitoringEvents.Events)
            {
                ushort id = MonitoringEventBase.GetId(_event.EventType, _event.Number);

                // The first event wins for each id. If two events both have type 3 and number 5,
                // only the one earlier in `Events` is used and the later one is ignored.
                if (!eventsByTypeAndNumber.ContainsKey(id))
                {
                    eventsByTypeAndNumber[id] = _event;
                }
            }

            GetMonitoringEventGroup(monitoringEventGroups, eventsByTypeAndNumber);
            return monitoringEventGroups;
        }

        /// <summary>
        /// Works like the TALROLOR method: it fills the given tree in place and returns that same
        /// instance.
        /// </summary>
        public static MonitoringEventGroupsModel GetTransmitterMonitoringEventGroups(MonitoringEventGroupsModel monitoringEventGroups, TransmitterMonitoringEvents monitoringEvents)
        {
            var eventsByTypeAndNumber = new Dictionary<ushort, TransmitterMonitoringEvent>();
            foreach (var _event in monitoringEvents.Events)
            {
                ushort id = MonitoringEventBase.GetId(_event.EventType, _event.Number);

                // As in the TALROLOR path, a later duplicate type and number is dropped, so the
                // earliest event in the list decides the settings.
                if (!eventsByTypeAndNumber.ContainsKey(id))
                {
                    eventsByTypeAndNumber[id] = _event;
                }
            }

            GetMonitoringEventGroup(monitoringEventGroups, eventsByTypeAndNumber);
            return monitoringEventGroups;
        }

        /// <summary>
        /// Builds TALROLOR device events from the groups; only events marked as monitoring or SMS
        /// notification events are included.
        /// </summary>
        public static TalrolorMonitoringEvents GetTalrolorMonitoringEvents(ICollection<MonitoringEventGroupModel> monitoringEventGroups)
        {
            // Keying by device event id merges models that refer to the same device event, even
            // when they sit in different groups, into a single output event.
            var events = new Dictionary<ushort, TalrolorMonitoringEvent>();

            var monitoringEvents = new TalrolorMonitoringEvents();

            AddGroup(monitoringEventGroups, ref events);
            // The list is taken from the dictionary values. It holds exactly one entry per
            // distinct id that passed the filters in `AddGroup`.
            monitoringEvents.Events = events.Values.ToList();
            // The count is narrowed to `ushort`, so a list of more than 65535 events would wrap
            // around.
            monitoringEvents.EventCount = (ushort)monitoringEvents.Events.Count;

            return monitoringEvents;
        }

        /// <summary>
        /// Copies phone numbers and messages from the device, then builds events from its groups;
        /// unlike the TALROLOR path, EventCount is not set here.
        /// </summary>
        public static TransmitterMonitoringEvents GetTransmitterMonitoringEvents(ITransmitterObservableDevice device)
        {
            var monitoringEvents = new TransmitterMonitoringEvents();

            // Phone numbers and messages are appended in the device's order, before any event is
            // built.
            foreach (string phoneNumber in device.PhoneNumbers)
            {
                monitoringEvents.PhoneNumbers.Add(phoneNumber);
            }

            foreach (string message in device.Messages)
            {
                monitoringEvents.Messages.Add(message);
            }

            var events = new Dictionary<ushort, TransmitterMonitoringEvent>();

            AddGroup(device.MonitoringEventGroups, ref events);
            monitoringEvents.Events = events.Values.ToList();

            return monitoringEvents;
        }

        /// <summary>
        /// Walks subgroups before the group's own events. Events with no matching device data, or
        /// not of the TALROLOR model type, are left as they are.
        /// </summary>
        private static void GetMonitoringEventGroup
        (
            MonitoringEventGroupsModel monitoringEventGroups
            , Dictionary<ushort, TalrolorMonitoringEvent> eventsByTypeAndNumber
        )
        {
            foreach (MonitoringEventGroupModel monitoringEventGroup in monitoringEventGroups)
            {
                GetMonitoringEventGroup(monitoringEventGroup.SubGroups, eventsByTypeAndNumber);

                foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
                {
                    // The key comes from the model's `DeviceEvent.Id`. A model whose `DeviceEvent`
                    // is null makes this line throw.
                    ushort id = monitoringEvent.DeviceEvent.Id;
                    if (eventsByTypeAndNumber.ContainsKey(id))
                    {
                        TalrolorMonitoringEvent deviceEvent = eventsByTypeAndNumber[id];

                        // A match of any other model type is skipped, so only
                        // `TalrolorMonitoringEventModel` instances receive the Ethernet, GPRS,
                        // Wi-Fi and SMS settings.
                        if (monitoringEvent is TalrolorMonitoringEventModel talrolorMonitoringEventModel)
                        {
                            talrolorMonitoringEventModel.IsEthernet = deviceEvent.IsEthernet;
                            talrolorMonitoringEventModel.IsGprs = deviceEvent.IsGprs;
                            talrolorMonitoringEventModel.IsWifi = deviceEvent.IsWifi;

                            talrolorMonitoringEventModel.IsSms = deviceEvent.IsSms;
                            talrolorMonitoringEventModel.SmsNumber = deviceEvent.SmsNumber;
                            talrolorMonitoringEventModel.SmsTextIndex = deviceEvent.SmsTextIndex;
                            talrolorMonitoringEventModel.IsUserSms = deviceEvent.IsUserSms;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same walk as the TALROLOR overload. Only the cellular, Ethernet, SMS, skip-initial-state and
        /// status message settings are copied; SMS notifications are not.
        /// </summary>
        private static void GetMonitoringEventGroup
        (
            MonitoringEventGroupsModel monitoringEventGroups
            , Dictionary<ushort, TransmitterMonitoringEvent> eventsByTypeAndNumber
        )
        {
            foreach (MonitoringEventGroupModel monitoringEventGroup in monitoringEventGroups)
            {
                GetMonitoringEventGroup(monitoringEventGroup.SubGroups, eventsByTypeAndNumber);

                foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
                {
                    ushort id = monitoringEvent.DeviceEvent.Id;
                    if (eventsByTypeAndNumber.ContainsKey(id))
                    {
                        TransmitterMonitoringEvent deviceEvent = eventsByTypeAndNumber[id];

                        if (monitoringEvent is TransmitterMonitoringEventModel transmitterMonitoringEventModel)
                        {
                            // The device's field names differ from the model's:
                            // `IsEthernetMonitoring` fills `IsEthernet` and
                            // `IsCellularNetworkMonitoring` fills `IsGprs`.
                            transmitterMonitoringEventModel.IsEthernet = deviceEvent.IsEthernetMonitoring;
                            transmitterMonitoringEventModel.IsGprs = deviceEvent.IsCellularNetworkMonitoring;

                            transmitterMonitoringEventModel.IsSms = deviceEvent.IsSmsMonitoring;
                            transmitterMonitoringEventModel.IsSkipInitialState = deviceEvent.IsSkipInitialStateInMonitoring;

                            transmitterMonitoringEventModel.StatusMessageIndex = deviceEvent.StatusMessageIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only TALROLOR models with `IsDeviceEvent` set are used. Each new id starts with every
        /// channel off and zero SMS fields, and the model's flags then overwrite only the parts it
        /// is marked for. When several models share an id, later ones overwrite earlier ones.
        /// Because subgroups are visited first, a parent group's model wins over its subgroup's.
        /// For example, a subgroup model with `IsGprs` true followed by a parent model with
        /// `IsGprs` false ends with false.
        /// </summary>
        private static void AddGroup(ICollection<MonitoringEventGroupModel> monitoringEventGroups, ref Dictionary<ushort, TalrolorMonitoringEvent> talrolorEvents)
        {
            foreach (MonitoringEventGroupModel monitoringEventGroup in monitoringEventGroups)
            {
                AddGroup(monitoringEventGroup.SubGroups, ref talrolorEvents);

                foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
                {
                    if (monitoringEvent is TalrolorMonitoringEventModel talrolorMonitoringEventModel && monitoringEvent.IsDeviceEvent)
                    {
                        MonitoringEventBase m = monitoringEvent.DeviceEvent;

                        ushort id = m.Id;
                        // The entry is created only once per id, so its type and number come from
                        // the first model seen for that id.
                        if (!talrolorEvents.ContainsKey(id))
                        {
                            talrolorEvents.Add
                            (
                                m.Id,

                                new TalrolorMonitoringEvent
                                {
                                    EventType = m.EventType,
                                    Number = m.EventNumber,

                                    IsGprs = false,
                                    IsWifi = false,
                                    IsEthernet = false,
                                    IsSms = false,

                                    SmsNumber = 0,
                                    SmsTextIndex = 0,
                                    IsUserSms = false,
                                }
                            );
                        }

                        // When `IsMonitoringEvent` is false, the channel flags keep their
                        // defaults, or whatever an earlier model with the same id wrote.
                        if (monitoringEvent.IsMonitoringEvent)
                        {
                            talrolorEvents[id].IsGprs = talrolorMonitoringEventModel.IsGprs;
                            talrolorEvents[id].IsWifi = talrolorMonitoringEventModel.IsWifi;
                            talrolorEvents[id].IsEthernet = talrolorMonitoringEventModel.IsEthernet;
                            talrolorEvents[id].IsSms = talrolorMonitoringEventModel.IsSms;
                        }

                        // The SMS number, text index and user flag are written only for SMS
                        // notification models; otherwise they stay at zero and false, or an
                        // earlier model's values.
                        if (monitoringEvent.IsSmsNotificationEvent)
                        {
                            talrolorEvents[id].SmsNumber = talrolorMonitoringEventModel.SmsNumber;
                            talrolorEvents[id].SmsTextIndex = talrolorMonitoringEventModel.SmsTextIndex;
                            talrolorEvents[id].IsUserSms = talrolorMonitoringEventModel.IsUserSms;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the TALROLOR overload, every transmitter event is added whether or not IsDeviceEvent
        /// is set.
        /// </summary>
        private static void AddGroup(ICollection<MonitoringEventGroupModel> monitoringEventGroups, ref Dictionary<ushort, TransmitterMonitoringEvent> transmitterEvents)
        {
            // Each id gets its type and number from the first transmitter model seen for it; later
            // models with the same id only overwrite fields.
            foreach (MonitoringEventGroupModel monitoringEventGroup in monitoringEventGroups)
            {
                AddGroup(monitoringEventGroup.SubGroups, ref transmitterEvents);

                foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
                {
                    if (monitoringEvent is TransmitterMonitoringEventModel transmitterMonitoringEventModel)
                    {
                        MonitoringEventBase m = monitoringEvent.DeviceEvent;

                        ushort id = m.Id;
                        if (!transmitterEvents.ContainsKey(id))
                        {
                            // The initializer does not set `IsSkipInitialStateInMonitoring`,
                            // `SmsNotifications` or `StatusMessageIndex`, so those start at
                            // whatever the type gives them until the lines below run.
                            transmitterEvents.Add
                            (
                                m.Id,

                                new TransmitterMonitoringEvent
                                {
                                    EventType = m.EventType,
                                    Number = m.EventNumber,

                                    IsCellularNetworkMonitoring = false,
                                    IsEthernetMonitoring = false,
                                    IsSmsMonitoring = false
                                }
                            );
                        }

                        if (monitoringEvent.IsMonitoringEvent)
                        {
                            transmitterEvents[id].IsCellularNetworkMonitoring = transmitterMonitoringEventModel.IsGprs;
                            transmitterEvents[id].IsEthernetMonitoring = transmitterMonitoringEventModel.IsEthernet;
                            transmitterEvents[id].IsSmsMonitoring = transmitterMonitoringEventModel.IsSms;
                        }

                        // The skip-initial-state value is written only for models marked
                        // `IsSkipInitialStateEvent`. Otherwise the entry keeps its current value.
                        if (transmitterMonitoringEventModel.IsSkipInitialStateEvent)
                        {
                            transmitterEvents[id].IsSkipInitialStateInMonitoring = transmitterMonitoringEventModel.IsSkipInitialState;
                        }

                        // SMS notifications and the status message index are written for every
                        // transmitter model, whatever its monitoring flags, so the last model for
                        // an id decides them.
                        transmitterEvents[id].SmsNotifications = transmitterMonitoringEventModel.SmsNotifications;
                        transmitterEvents[id].StatusMessageIndex = transmitterMonitoringEventModel.StatusMessageIndex;
                    }
                }
            }
        }
    }
}
