/*
 * Builds the catalogue of monitoring events that an LX20B transmitter can report, arranged into
 * named groups. GetEvents first checks that the device is an ITransmitterDevice. It then asks
 * eight group methods for their groups in a fixed order, hands each result to one
 * EventsGroupsBuilder and returns what Build produces. Each group method makes its own builder and
 * names the group with a statically imported string and a description property. It fills the group
 * either with a fixed event list or with per-zone, per-output or per-partition lists sized from
 * device.Counts. Virtual description properties and several virtual event lists let a derived
 * factory change texts and lists while reusing the rest.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using static Application.Core.Domain.MonitoringEvent.MonitoringEventType;
using static Application.Core.Resources.Resource;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
    /// <summary>
    /// Holds no state. Every call creates new lists and new event models, so results from separate
    /// calls share no model instances.
    /// </summary>
    public class LX20BEventsFactory : IEventsFactory
    {
        /// <summary>
        /// Each group description defaults to a Resource string. The property is virtual so a
        /// derived factory can supply its own text without changing the group method that reads it.
        /// </summary>
        protected virtual string InputsOnOffGroupDescription => InputsGroupDescription;

        /// <summary>
        /// The output group's name can also be overridden. The other groups take their names
        /// directly from the statically imported types.
        /// </summary>
        protected virtual string OutputsEventsGroupName => OutputsEventsGroup;

        protected virtual string OutputsEventsGroupDescription => OutputsTransmitterEventsGroupDescription;

        /// <summary>
        /// The Resource member is written out in full because it has the same name as this
        /// property. Left unqualified, the name would bind to the property itself and call it
        /// recursively.
        /// </summary>
        protected virtual string TransmitterPowerEventsGroupDescription => Application.Core.Resources.Resource.TransmitterPowerEventsGroupDescription;

        protected virtual string PartitionEventsGroupDescription => Application.Core.Resources.Resource.PartitionEventsGroupDescription;

        protected virtual string PhoneLineEventsGroupDescription => Application.Core.Resources.Resource.PhoneLineEventsGroupDescription;

        protected virtual string TransmitterStatesEventsGroupDescription => Application.Core.Resources.Resource.TransmitterStatesGroupDescription;

        protected virtual string CommunicationWithMonitoringCenterEventsGroupDescription => Application.Core.Resources.Resource.CommunicationWithMonitoringCenterEventsGroupDescription;

        protected virtual string InformationEventsGroupDescription => Application.Core.Resources.Resource.TransmitterInformationEventsGroupDescription;

        /// <summary>
        /// Reports DeviceType.LX20B as the device type this factory describes through
        /// IEventsFactory.
        /// </summary>
        public DeviceType Type => Domain.Device.DeviceType.LX20B;

        public MonitoringEventGroupsModel GetEvents(IDevice device)
        {
            // The as cast yields null both for a null device and for one that does not implement
            // ITransmitterDevice. In either case the method returns null rather than an empty
            // model, and callers get nothing to iterate.
            var transmitterDevice = device as ITransmitterDevice;
            if (transmitterDevice == null)
            {
                return null;
            }

            // The groups are merged in this order: inputs, outputs, power, partitions, phone line,
            // states, communication, information. Each group method reads only the device passed
            // in and builds its own lists, so calling them in a different order would not change
            // any group's contents.
            return new EventsGroupsBuilder()
                .AddGroups(GetInputsEventsGroup(transmitterDevice))
                .AddGroups(GetOutputsEventsGroup(transmitterDevice))
                .AddGroups(GetControlPanelPowerEventsGroup(transmitterDevice))
                .AddGroups(GetPartitionEventsGroup(transmitterDevice))
                .AddGroups(GetPhoneLineEventsGroup(transmitterDevice))
                .AddGroups(GetControlPanelStatesEventsGroup(transmitterDevice))
                .AddGroups(GetCommunicationWithMonitoringCenterEventsGroup(transmitterDevice))
                .AddGroups(GetInformationEventsGroup(transmitterDevice))
                .Build();
        }


        /// <summary>
        /// This method is private and non-virtual, like EventsPhoneLine, so a derived factory can
        /// change only the description of this group. It is a single group with no subgroups.
        /// </summary>
        ICollection<MonitoringEventGroupModel> GetPhoneLineEventsGroup(ITransmitterDevice transmitterDevice)
        {
            return new EventsGroupsBuilder()
                .AddGroup(PhoneLine, PhoneLineEventsGroupDescription)
                .AddEvents(EventsPhoneLine(transmitterDevice))
                .Build();
        }

        /// <summary>
        /// Fixed list, independent of the device. The failure begin/end pair shares second argument
        /// 2. The timer entries are split by number: 1 for the OFFHOOK pair and 2 for OFFHOOK_IDLE.
        /// Failure numbers across this class are 0 for power, 1 for battery, 2 for phone line, 4
        /// for SIM 1 and 5 for SIM 2. In the shown lists no two entries share both a type and a
        /// number.
        /// </summary>
        List<MonitoringEventModelBase> EventsPhoneLine(ITransmitterDevice transmitterDevice) => new List<MonitoringEventModelBase>
        {
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_FAILURE_END__FailItems__PHONE_LINE, DeviceEvent = new MonitoringEventBase(FailureEnd, 2) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_FAILURE_BEGIN__FailItems__PHONE_LINE, DeviceEvent = new MonitoringEventBase(Failure, 2) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK, DeviceEvent = new MonitoringEventBase(TimerTimeout, 1) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK, DeviceEvent = new MonitoringEventBase(TimerUpdate, 1) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK_IDLE, DeviceEvent = new MonitoringEventBase(TimerTimeout, 2) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK_IDLE, DeviceEvent = new MonitoringEventBase(TimerUpdate, 2) }
        };

        /// <summary>
        /// Protected but not virtual. A derived factory changes this group through the description
        /// property and the virtual event list it calls.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetCommunicationWithMonitoringCenterEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(CommunicationWithMonitoringCenterEventsGroup, CommunicationWithMonitoringCenterEventsGroupDescription)
                .AddEvents(EventsCommunicationWithMonitoringCenter(device))
                .Build();
        }

        /// <summary>
        /// Virtual, so a derived factory can replace or extend this fixed list. Begin and end
        /// events pair on the same number, for example BearerLost 3 with BearerRestore 3 for SMS,
        /// and StateBegin 8 with StateEnd 8 for jamming. The SMS limit lock entries and the RS232
        /// test timer entries leave IsStatusEvent at the model's default; all other entries set it
        /// to false.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITransmitterDevice device) => new List<MonitoringEventModelBase>
        {
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE, DeviceEvent = new MonitoringEventBase(Notification, 1), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGE_START, DeviceEvent = new MonitoringEventBase(Notification, 15), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED, DeviceEvent = new MonitoringEventBase(Notification, 4), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_UPGRADE_START, DeviceEvent = new MonitoringEventBase(Notification, 16), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_CHANGED, DeviceEvent = new MonitoringEventBase(Notification, 17), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventState__StateGeneral__GSM_WATCHDOG, DeviceEvent = new MonitoringEventBase(Notification, 6), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventState__StateGeneral__GPRS_WATCHDOG, DeviceEvent = new MonitoringEventBase(Notification, 7), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_STATE_BEGIN__States__JAMMING, DeviceEvent = new MonitoringEventBase(StateBegin, 8), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_STATE_END__States__JAMMING, DeviceEvent = new MonitoringEventBase(StateEnd, 8), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_FACILITY_LOCK__Locks__SMSLIMIT, DeviceEvent = new MonitoringEventBase(FacilityLock, 0) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_FACILITY_UNLOCK__Locks__SMSLIMIT, DeviceEvent = new MonitoringEventBase(FacilityUnlock, 0) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_TIMEOUT__TimerItems__RS232_TEST, DeviceEvent = new MonitoringEventBase(TimerTimeout, 0) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_TIMER_UPDATE__TimerItems__RS232_TEST, DeviceEvent = new MonitoringEventBase(TimerUpdate, 0) },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__GSM, DeviceEvent = new MonitoringEventBase(BearerLost, 0), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__GSM, DeviceEvent = new MonitoringEventBase(BearerRestore, 0), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__GPRS, DeviceEvent = new MonitoringEventBase(BearerLost, 1), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__GPRS, DeviceEvent = new MonitoringEventBase(BearerRestore, 1), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__SERVER, DeviceEvent = new MonitoringEventBase(BearerLost, 2), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__SERVER, DeviceEvent = new MonitoringEventBase(BearerRestore, 2), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__SMS, DeviceEvent = new MonitoringEventBase(BearerLost, 3), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__SMS, DeviceEvent = new MonitoringEventBase(BearerRestore, 3), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__2G, DeviceEvent = new MonitoringEventBase(BearerLost, 7), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__2G, DeviceEvent = new MonitoringEventBase(BearerRestore, 7), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__3G, DeviceEvent = new MonitoringEventBase(BearerLost, 8), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__3G, DeviceEvent = new MonitoringEventBase(BearerRestore, 8), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_LOST__Bearers__4G, DeviceEvent = new MonitoringEventBase(BearerLost, 9), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_BEARER_RESTORE__Bearers__4G, DeviceEvent = new MonitoringEventBase(BearerRestore, 9), IsStatusEvent = false }
        };

        /// <summary>
        /// Same pattern as the communication group: a name from the static imports, an overridable
        /// description and an overridable event list.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetInformationEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(InformationEventsGroup, InformationEventsGroupDescription)
                .AddEvents(EventsInformation(device))
                .Build();
        }

        /// <summary>
        /// Two notifications, numbered 0 and 5, neither treated as a status event. A derived
        /// factory may override this to add more.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsInformation(ITransmitterDevice device) => new List<MonitoringEventModelBase>
        {
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__STARTUP, DeviceEvent = new MonitoringEventBase(Notification, 0), IsStatusEvent = false },
            new TransmitterMonitoringEventModel { Name = MonitorEventEvent_NOTIFICATION__Notifications__CLIP, DeviceEvent = new MonitoringEventBase(Notification, 5), IsStatusEvent = false }
        };


        /// <summary>
        /// One parent group with six subgroups. Each subgroup is titled by its Resource string,
        /// gets null as its second argument and is filled by a per-zone list. All six lists have
        /// one entry per zone, so a device with Counts.Zones of 4 yields 24 input events in this
        /// group.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetInputsEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(Inputs, InputsOnOffGroupDescription)
                .AddSubGroup(MonitorEventEvent_INPUT_ON, null, EventsInputsArm(device))
                .AddSubGroup(MonitorEventEvent_INPUT_OFF, null, EventsInputsDisarm(device))
                .AddSubGroup(MonitorEventEvent_INPUT_LOCK, null, EventsInputsLock(device))
                .AddSubGroup(MonitorEventEvent_INPUT_UNLOCK, null, EventsInputsUnlock(device))
                .AddSubGroup(MonitorEventEvent_WIRED_INPUT_TAMPER, null, EventsInputsTamperBegin(device))
                .AddSubGroup(MonitorEventEvent_WIRED_INPUT_TAMPER_END, null, EventsInputsTamperRestore(device))
                .Build();
        }

        /// <summary>
        /// Creates one arm event per zone, numbering zones from 1. For Counts.Zones = 3 the loop
        /// runs with i = 0, 1, 2 and the events carry 1, 2 and 3. A zone count of zero gives an
        /// empty list, which is still passed to AddSubGroup. The arm and disarm entries set
        /// IsSkipInitialStateEvent, whereas the lock and tamper lists set IsStatusEvent to false
        /// instead.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsArm(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_ARM,
                    DeviceEvent = new MonitoringEventBase(InputArm, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsSkipInitialStateEvent = true
                });
            }
            return result;
        }

        /// <summary>
        /// Mirrors EventsInputsArm using InputDisarm. The same loop and i + 1 numbering give each
        /// zone's disarm event the same number as its arm event.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsDisarm(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_DISARM,
                    DeviceEvent = new MonitoringEventBase(InputDisarm, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsSkipInitialStateEvent = true
                });
            }
            return result;
        }

        /// <summary>
        /// Lock events per zone, with the same 1-based numbering. These are flagged IsStatusEvent =
        /// false rather than the skip flag used by arm and disarm.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsLock(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_LOCK,
                    DeviceEvent = new MonitoringEventBase(InputLock, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsStatusEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// The unlock event uses the EndOfInputLock type. The lock and unlock entries for zone n
        /// differ only in type and name, and both carry n.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsUnlock(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_UNLOCK,
                    DeviceEvent = new MonitoringEventBase(EndOfInputLock, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsStatusEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// The entries are named MonitorEventEvent_INPUT_TAMPER, while the subgroup holding them is
        /// titled with the WIRED_INPUT_TAMPER string. Zones are numbered from 1 as in the other
        /// input lists.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsTamperBegin(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_TAMPER,
                    DeviceEvent = new MonitoringEventBase(ZoneTamper, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsStatusEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// Restore counterpart of EventsInputsTamperBegin. It uses ZoneTamperRestore with the same
        /// zone numbers, so zone n has ZoneTamper n and ZoneTamperRestore n.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsTamperRestore(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_INPUT_TAMPER_RESTORE,
                    DeviceEvent = new MonitoringEventBase(ZoneTamperRestore, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.SensorsTransmitter,
                    IsStatusEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// Uses the overridable OutputsEventsGroupName, so a derived factory can rename this group
        /// as well as change its description. The on and off subgroups each get one entry per wired
        /// output.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetOutputsEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(OutputsEventsGroupName, OutputsEventsGroupDescription)
                .AddSubGroup(MonitorEventEvent_OUTPUT_ON, null, EventsOutputsOn(device))
                .AddSubGroup(MonitorEventEvent_OUTPUT_OFF, null, EventsOutputsOff(device))
                .Build();
        }

        /// <summary>
        /// Iterates Counts.WiredOutputs, not Zones, and numbers outputs from 1, so two wired
        /// outputs give events carrying 1 and 2. IsOutputControlEvent is set to false on every
        /// entry.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsOutputsOn(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.WiredOutputs; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_OUTPUT_ON,
                    DeviceEvent = new MonitoringEventBase(OutputOn, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.WiredControlOutputTransmitter,
                    IsOutputControlEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// Off counterpart of EventsOutputsOn with the same 1-based numbering, so output n has
        /// OutputOn n and OutputOff n.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsOutputsOff(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.WiredOutputs; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_OUTPUT_OFF,
                    DeviceEvent = new MonitoringEventBase(OutputOff, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.WiredControlOutputTransmitter,
                    IsOutputControlEvent = false
                });
            }
            return result;
        }

        /// <summary>
        /// Arm and disarm subgroups, each with one entry per partition taken from
        /// Counts.Partitions.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetPartitionEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(PartitionEventsGroup, PartitionEventsGroupDescription)
                .AddSubGroup(MonitorEventEvent_PARTITION_ARM, null, EventsPartitionsFullArm(device))
                .AddSubGroup(MonitorEventEvent_PARTITION_DISARM, null, EventsPartitionsDisarming(device))
                .Build();
        }

        /// <summary>
        /// Partitions are numbered from 0, unlike zones and outputs. With Counts.Partitions = 2 the
        /// events carry 0 and 1, not 1 and 2. Switching to i + 1 here would shift every partition's
        /// number by one relative to the events the device reports under that number.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPartitionsFullArm(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_PARTITION_ARM,
                    DeviceEvent = new MonitoringEventBase(PartitionArm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.PartitionTransmitter,
                    IsSkipInitialStateEvent = true
                });
            }
            return result;
        }

        /// <summary>
        /// Disarm counterpart, numbered from 0 in step with EventsPartitionsFullArm. Like the arm
        /// entries, these are flagged to skip the initial state event.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPartitionsDisarming(ITransmitterDevice device)
        {
            var result = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                result.Add(new TransmitterMonitoringEventModel
                {
                    Name = MonitorEventEvent_PARTITION_DISARM,
                    DeviceEvent = new MonitoringEventBase(PartitionDisarm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.PartitionTransmitter,
                    IsSkipInitialStateEvent = true
                });
            }
            return result;
        }

        /// <summary>
        /// Builds the power group from a private list. Only its description can be overridden, not
        /// its events.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetControlPanelPowerEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(TransmitterPowerEventsGroup, TransmitterPowerEventsGroupDescription)
                .AddEvents(EventsControlPanelPower(device))
                .Build();
        }

        /// <summary>
        /// Two begin/end failure pairs: POWER on 0 and BATTERY on 1. All four entries set
        /// IsSkipInitialStateEvent, and none of them sets IsStatusEvent.
        /// </summary>
        List<MonitoringEventModelBase> EventsControlPanelPower(ITransmitterDevice device) => new List<MonitoringEventModelBase>
        {
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER,
                DeviceEvent = new MonitoringEventBase(Failure, 0),
                IsSkipInitialStateEvent = true
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_END__FailItems__POWER,
                DeviceEvent = new MonitoringEventBase(FailureEnd, 0),
                IsSkipInitialStateEvent = true
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_BEGIN__FailItems__BATTERY,
                DeviceEvent = new MonitoringEventBase(Failure, 1),
                IsSkipInitialStateEvent = true
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_END__FailItems__BATTERY,
                DeviceEvent = new MonitoringEventBase(FailureEnd, 1),
                IsSkipInitialStateEvent = true
            }
        };

        /// <summary>
        /// Private, but it reads the virtual EventsControlPanelState, so a derived factory can
        /// change the states list without touching this method.
        /// </summary>
        List<MonitoringEventGroupModel> GetControlPanelStatesEventsGroup(ITransmitterDevice device)
        {
            return new EventsGroupsBuilder()
                .AddGroup(TransmitterStatesEventsGroup, TransmitterStatesEventsGroupDescription)
                .AddEvents(EventsControlPanelState(device))
                .Build();
        }

        /// <summary>
        /// Mixes state, failure and notification events. The SIM entries are tagged with
        /// MonitoringGroupType.SimCard1 or SimCard2. Only the SIM 1 failure pair and the switch to
        /// SIM 1 also set NameGrouped; the SIM 2 entries do not. The modem reset notification is
        /// tagged SimCard2. Every entry here sets IsStatusEvent to false.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsControlPanelState(ITransmitterDevice device) => new List<MonitoringEventModelBase>
        {
            new TransmitterMonitoringEventModel
            {
                // Service begin and end use StateBegin and StateEnd with number 9. The jamming
                // pair in the communication list uses 8 with the same two types, so the two pairs
                // are told apart only by their numbers.
                Name = MonitorEventEvent_SERVICE_BEGIN,
                DeviceEvent = new MonitoringEventBase(StateBegin, 9),
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_SERVICE_END,
                DeviceEvent = new MonitoringEventBase(StateEnd, 9),
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_1,
                DeviceEvent = new MonitoringEventBase(Failure, 4),
                MonitoringGroupType = MonitoringGroupType.SimCard1,
                NameGrouped = MonitorEventEvent_SIM_FAILURE,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_END__FailItems__SIM_1,
                DeviceEvent = new MonitoringEventBase(FailureEnd, 4),
                MonitoringGroupType = MonitoringGroupType.SimCard1,
                NameGrouped = MonitorEventEvent_SIM_FAILURE_END,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_2,
                DeviceEvent = new MonitoringEventBase(Failure, 5),
                MonitoringGroupType = MonitoringGroupType.SimCard2,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_FAILURE_END__FailItems__SIM_2,
                DeviceEvent = new MonitoringEventBase(FailureEnd, 5),
                MonitoringGroupType = MonitoringGroupType.SimCard2,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET,
                DeviceEvent = new MonitoringEventBase(Notification, 3),
                MonitoringGroupType = MonitoringGroupType.SimCard2,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM1,
                DeviceEvent = new MonitoringEventBase(Notification, 22),
                MonitoringGroupType = MonitoringGroupType.SimCard1,
                NameGrouped = MonitorEventEvent_DUALSIM_SWITCH,
                IsStatusEvent = false
            },
            new TransmitterMonitoringEventModel
            {
                Name = MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM2,
                DeviceEvent = new MonitoringEventBase(Notification, 23),
                MonitoringGroupType = MonitoringGroupType.SimCard2,
                IsStatusEvent = false
            }
        };
    }
}
