/*
 * Builds the catalogue of monitoring events offered for a transmitter device as named groups, some
 * split into sub-groups, each holding event models. GetEvents checks the device type, then calls
 * one group method per area. Each group method starts its own EventsGroupsBuilder, adds a group
 * with a title and description, attaches lists made by the matching Events method, and returns the
 * built groups, which GetEvents merges into one final builder. Lists for zones, external inputs,
 * outputs and partitions are sized from device.Counts; the rest are fixed. Virtual description
 * properties and several virtual event lists let a derived factory change texts or events while
 * the grouping stays the same.
 */
using Application.Core.Domain.Device;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using System.Collections.Generic;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
    /// <summary>
    /// Реализует метод создания моделей событий для панели с версией ниже LX-AL 4.0.1.6
    /// </summary>
    public class LX2NBEventsFactory : IEventsFactory
    {
        /// <summary>
        /// Group descriptions are read through virtual properties rather than from Resource
        /// directly, so a derived factory can override any one of them. The phone line, power and
        /// panel states descriptions use Lx2nb resources. OutputsEventsGroupName also makes the
        /// outputs group title overridable, while every other group title below is taken straight
        /// from Resource.
        /// </summary>
        protected virtual string InputsOnOffGroupDescription => Resource.InputsGroupDescription;
        protected virtual string OutputsEventsGroupName => Resource.OutputsEventsGroup;
        protected virtual string OutputsEventsGroupDescription => Resource.OutputsTransmitterEventsGroupDescription;
        protected virtual string TransmitterPowerEventsGroupDescription => Resource.Lx2nbTransmitterPowerEventsGroupDescription;
        protected virtual string PartitionEventsGroupDescription => Resource.PartitionEventsGroupDescription;
        protected virtual string PhoneLineEventsGroupDescription => Resource.Lx2nbPhoneLineEventsGroupDescription;
        protected virtual string TransmitterStatesEventsGroupDescription => Resource.Lx2nbTransmitterStatesGroupDescription;
        protected virtual string CommunicationWithMonitoringCenterEventsGroupDescription => Resource.CommunicationWithMonitoringCenterEventsGroupDescription;
        protected virtual string InformationEventsGroupDescription => Resource.TransmitterInformationEventsGroupDescription;

        /// <summary>
        /// The device type this factory reports through IEventsFactory; GetEvents itself does not
        /// compare it with the device and accepts any ITransmitterDevice.
        /// </summary>
        public DeviceType Type => DeviceType.LX2NB;

        /// <summary>
        /// Создание списка моделей событий для заданного устройства
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список моделей со событиями устройства</returns>
        public MonitoringEventGroupsModel GetEvents(IDevice device)
        {
            // A device that does not implement ITransmitterDevice yields null rather than an empty
            // model, so callers must handle null; every helper below relies on the transmitter's
            // Counts.
            if (!(device is ITransmitterDevice transmitterDevice))
                return null;

            // Groups are handed to the builder in this sequence: inputs, outputs, power,
            // partitions, phone line, panel states, monitoring centre link, information. Each
            // helper returns an already built collection, so AddGroups merges finished groups
            // rather than building them here.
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
        /// Создает список моделей, описывающих события устройства
        /// типа Телефонная линия
        /// </summary>
        /// <param name="transmitterDevice">Передатчик</param>
        /// <returns>Список моделей</returns>
        private ICollection<MonitoringEventGroupModel> GetPhoneLineEventsGroup(ITransmitterDevice transmitterDevice)
        {
            // A single group with no sub-groups; the four timer events are attached directly to
            // it.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.PhoneLine, PhoneLineEventsGroupDescription)
                .AddEvents(EventsPhoneLine(transmitterDevice))
                .Build();
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Телефонная линия
        /// </summary>
        /// <param name="transmitterDevice">Передатчик</param>
        /// <returns>Список моделей</returns>
        private List<MonitoringEventModelBase> EventsPhoneLine(ITransmitterDevice transmitterDevice)
        {
            // Two timer items, numbered 1 and 2, each get a timeout and an update event, giving
            // four models in the order timeout 1, update 1, timeout 2, update 2. None of these set
            // IsStatusEvent, IsSkipInitialStateEvent or MonitoringGroupType, so the model defaults
            // apply.
            var eventsPhoneLine = new List<MonitoringEventModelBase>();
            eventsPhoneLine.Add(new TransmitterMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK,
                DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerTimeout, 1)
            });
            // Same item number as the entry above; only the event type differs.
            eventsPhoneLine.Add(new TransmitterMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK,
                DeviceEvent =
                    new MonitoringEventBase(MonitoringEventType.TimerUpdate, 1)
            });
            // Item 2 repeats the timeout and update pair with the idle resource names.
            eventsPhoneLine.Add(new TransmitterMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK_IDLE,
                DeviceEvent =
                    new MonitoringEventBase(MonitoringEventType.TimerTimeout, 2)
            });
            eventsPhoneLine.Add(new TransmitterMonitoringEventModel
            {
                Name = Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK_IDLE,
                DeviceEvent =
                    new MonitoringEventBase(MonitoringEventType.TimerUpdate, 2)
            });

            // A new list is created on each call, so callers never share it between devices.
            return eventsPhoneLine;
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Связь с пультом охраны
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetCommunicationWithMonitoringCenterEventsGroup(
            ITransmitterDevice device)
        {
            // The group title comes straight from Resource and the description goes through the
            // overridable property; the events come from the virtual
            // EventsCommunicationWithMonitoringCenter, so a subclass can change the list without
            // rebuilding the group.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.CommunicationWithMonitoringCenterEventsGroup,
                    CommunicationWithMonitoringCenterEventsGroupDescription)
                .AddEvents(EventsCommunicationWithMonitoringCenter(device))
                .Build();
        }

        /// <summary>
        /// События связи с пультом охраны
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список событий</returns>
        protected virtual List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITransmitterDevice device)
        {
            // Each entry is a name resource plus an event type and code; within the Notification
            // type the codes appear as 1, 15, 4, 16, 17, 6, 7, so list position and code are
            // independent. After the notifications come a jamming begin and end pair sharing code
            // 8 and a lock and unlock pair sharing code 0. All entries but the final two set
            // IsStatusEvent to false; those two leave it at the model default.
            return new List<MonitoringEventModelBase>
            {
                new TransmitterMonitoringEventModel
                {
                    // Notification codes here and in EventsInformation do not overlap: that list
                    // uses 0 and 5, this one uses 1, 4, 6, 7, 15, 16 and 17.
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 1),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGE_START,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 15),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 4),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_UPGRADE_START,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 16),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_CHANGED,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 17),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 6),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 7),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_STATE_BEGIN__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 8),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_STATE_END__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 8),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_FACILITY_LOCK__Locks__SMSLIMIT,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.FacilityLock, 0 /*SMS лимит*/)
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_FACILITY_UNLOCK__Locks__SMSLIMIT,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.FacilityUnlock, 0 /*SMS лимит*/)
                }
            };
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Информация
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetInformationEventsGroup(ITransmitterDevice device)
        {
            // Same shape as the monitoring centre group: a Resource title, an overridable
            // description and a virtual event list.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.InformationEventsGroup, InformationEventsGroupDescription)
                .AddEvents(EventsInformation(device))
                .Build();
        }

        /// <summary>
        /// События информации
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список событий</returns>
        protected virtual List<MonitoringEventModelBase> EventsInformation(ITransmitterDevice device)
        {
            // Two notification entries with codes 0 and 5, both with IsStatusEvent false; the
            // device argument is not used, so the list is the same for every transmitter.
            return new List<MonitoringEventModelBase>
            {
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__STARTUP,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 0),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CLIP,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 5),
                    IsStatusEvent = false
                }
            };
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Входа
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetInputsEventsGroup(ITransmitterDevice device)
        {
            // Inputs are split into six sub-groups, each added with a null second argument and
            // filled by a per-zone method. The tamper sub-groups use the WIRED_INPUT_TAMPER titles
            // while the events inside them carry the INPUT_TAMPER names.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.Inputs, InputsOnOffGroupDescription)
                .AddSubGroup(Resource.MonitorEventEvent_INPUT_ON, null, EventsInputsArm(device))
                .AddSubGroup(Resource.MonitorEventEvent_INPUT_OFF, null, EventsInputsDisarm(device))
                .AddSubGroup(Resource.MonitorEventEvent_INPUT_LOCK, null, EventsInputsLock(device))
                .AddSubGroup(Resource.MonitorEventEvent_INPUT_UNLOCK, null, EventsInputsUnlock(device))
                .AddSubGroup(Resource.MonitorEventEvent_WIRED_INPUT_TAMPER, null,
                    EventsInputsTamperBegin(device))
                .AddSubGroup(Resource.MonitorEventEvent_WIRED_INPUT_TAMPER_END, null,
                    EventsInputsTamperRestore(device))
                .Build();
        }

        /// <summary>
        /// События взятия зон.
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>События</returns>
        protected List<MonitoringEventModelBase> EventsInputsArm(ITransmitterDevice device)
        {
            // Holds zone entries first, then external inputs, all in the one arm sub-group.
            var events = new List<MonitoringEventModelBase>();

            // Zones are numbered from 1, so loop index i becomes event code i + 1; with Zones = 0
            // this loop adds nothing.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                // Zone arm entries set IsSkipInitialStateEvent but leave IsStatusEvent at the
                // model default, unlike the external input entries below.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_ON,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputArm, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsSkipInitialStateEvent = true
                };
                events.Add(modelEvent);
            }

            // External inputs continue the zone numbering: with Zones = 8 and ExternalInputs = 2
            // the codes are 9 and 10. The sum passes through a byte cast, so codes are meaningful
            // only up to 255.
            for (int i = 0; i < device.Counts.ExternalInputs; i++)
            {
                // External entries use their own name resource and set IsStatusEvent to false
                // explicitly.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_ON_EXTERNAL,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputArm, (byte)(device.Counts.Zones + i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsSkipInitialStateEvent = true,
                    IsStatusEvent = false
                };
                events.Add(modelEvent);
            }

            // The result has Zones + ExternalInputs entries, zones first.
            return events;
        }

        /// <summary>
        /// События снятия зон.
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>События</returns>
        protected List<MonitoringEventModelBase> EventsInputsDisarm(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Only zones get disarm entries; external inputs have arm entries above but none here,
            // so the arm and disarm sub-groups can differ in length.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                // Same 1-based code and flags as the zone arm entries, with the InputDisarm type.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_OFF,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputDisarm, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsSkipInitialStateEvent = true
                };
                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// События блокировки всех зон.
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>События</returns>
        protected List<MonitoringEventModelBase> EventsInputsLock(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // One lock entry per zone, codes 1 to Zones; external inputs are not covered.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                // Lock, unlock and tamper entries set IsStatusEvent to false and leave
                // IsSkipInitialStateEvent unset, the reverse of the arm and disarm entries.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_LOCK,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLock, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsStatusEvent = false
                };
                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// События деблокировки зон
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>События</returns>
        protected List<MonitoringEventModelBase> EventsInputsUnlock(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();
            // Unlock pairs with lock through EndOfInputLock on the same 1-based code; loop index
            // 2, for example, gives code 3 in both lists.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_UNLOCK,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.EndOfInputLock, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsStatusEvent = false
                };
                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Все события начала тампера входа "Входы - Сработка тампера".
        /// </summary>
        /// <param name="device">Информация по устройству.</param>
        /// <returns>Все события тампера входов.</returns>
        protected List<MonitoringEventModelBase> EventsInputsTamperBegin(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Tamper begin uses the ZoneTamper type; the matching restore entry uses
            // ZoneTamperRestore with the same code.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_TAMPER,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamper, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsStatusEvent = false
                };
                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Все события конца тампера входа "Входы - Выход из тампера".
        /// </summary>
        /// <param name="device">Информация по устройству.</param>
        /// <returns>Все события тампера входов.</returns>
        protected List<MonitoringEventModelBase> EventsInputsTamperRestore(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Codes run 1 to Zones, matching the tamper begin entries one for one.
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_INPUT_TAMPER_RESTORE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamperRestore, (byte)(i + 1)),
                    MonitoringGroupType = MonitoringGroupType.InputsOnOff,
                    IsStatusEvent = false
                };
                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Выходы
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetOutputsEventsGroup(ITransmitterDevice device)
        {
            // The on and off sub-groups each hold one entry per wired output and are added with a
            // null second argument.
            return new EventsGroupsBuilder()
                .AddGroup(OutputsEventsGroupName, OutputsEventsGroupDescription)
                .AddSubGroup(Resource.MonitorEventEvent_OUTPUT_ON, null,
                    EventsOutputsOn(device))
                .AddSubGroup(Resource.MonitorEventEvent_OUTPUT_OFF, null,
                    EventsOutputsOff(device))
                .Build();
        }

        /// <summary>
        /// Все события событие выхода входящие.
        /// </summary>
        /// <param name="device">Устройство.</param>
        /// <returns>Список событий.</returns>
        protected List<MonitoringEventModelBase> EventsOutputsOn(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Outputs are numbered from 0: the byte loop index is the event code itself, so
            // WiredOutputs = 4 gives codes 0 to 3, whereas zone codes start at 1.
            for (byte i = 0; i < device.Counts.WiredOutputs; i++)
            {
                // IsOutputControlEvent is set to false explicitly; IsStatusEvent and
                // IsSkipInitialStateEvent stay at the model defaults.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_OUTPUT_ON,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn, i),
                    MonitoringGroupType = MonitoringGroupType.OutputsControl,
                    IsOutputControlEvent = false
                };

                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Все события событие выхода выходящие.
        /// </summary>
        /// <param name="device">Устройство.</param>
        /// <returns>Список событий.</returns>
        protected List<MonitoringEventModelBase> EventsOutputsOff(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Same 0-based codes as EventsOutputsOn, so each output has an on and an off entry
            // with matching codes.
            for (byte i = 0; i < device.Counts.WiredOutputs; i++)
            {
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_OUTPUT_OFF,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOff, i),
                    MonitoringGroupType = MonitoringGroupType.OutputsControl,
                    IsOutputControlEvent = false
                };

                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Разделы
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetPartitionEventsGroup(ITransmitterDevice device)
        {
            // Partition arm and disarm sub-groups, each added with a null second argument and
            // holding one entry per partition.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.PartitionEventsGroup, PartitionEventsGroupDescription)
                .AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM, null,
                    EventsPartitionsFullArm(device))
                .AddSubGroup(Resource.MonitorEventEvent_PARTITION_DISARM, null,
                    EventsPartitionsDisarming(device))
                .Build();
        }

        /// <summary>
        /// Все события постановки на охрану разделов.
        /// </summary>
        /// <param name="device">Устройство.</param>
        /// <returns>Список событий.</returns>
        protected List<MonitoringEventModelBase> EventsPartitionsFullArm(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Partitions are numbered from 0, like outputs and unlike zones: Partitions = 3 gives
            // codes 0, 1 and 2.
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                // Arm entries set IsSkipInitialStateEvent and leave IsStatusEvent at the model
                // default.
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.Partition,
                    IsSkipInitialStateEvent = true
                };

                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Все события снятия с охраны разделов.
        /// </summary>
        /// <param name="device">Устройство.</param>
        /// <returns>Список событий.</returns>
        protected List<MonitoringEventModelBase> EventsPartitionsDisarming(ITransmitterDevice device)
        {
            var events = new List<MonitoringEventModelBase>();

            // Codes match the arm entries, so each partition has an arm and a disarm entry with
            // the same number.
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                var modelEvent = new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_PARTITION_DISARM,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionDisarm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.Partition,
                    IsSkipInitialStateEvent = true
                };

                events.Add(modelEvent);
            }

            return events;
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Питание контрольной панели
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        protected List<MonitoringEventGroupModel> GetControlPanelPowerEventsGroup(ITransmitterDevice device)
        {
            // The power group has no sub-groups. Its two events come from a private method, so
            // unlike the panel state and communication lists this one cannot be overridden.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.TransmitterPowerEventsGroup, TransmitterPowerEventsGroupDescription)
                .AddEvents(EventsControlPanelPower(device))
                .Build();
        }

        /// <summary>
        /// События питания контрольной панели
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список событий</returns>
        private List<MonitoringEventModelBase> EventsControlPanelPower(ITransmitterDevice device)
        {
            // The device argument is not used; the list is always the same two entries.
            return new List<MonitoringEventModelBase>
            {
                new TransmitterMonitoringEventModel
                {
                    // Failure and FailureEnd share code 0, forming a begin and end pair; both set
                    // IsSkipInitialStateEvent.
                    Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure, 0),
                    IsSkipInitialStateEvent = true
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__POWER,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd, 0),
                    IsSkipInitialStateEvent = true
                }
            };
        }

        /// <summary>
        /// Создает список моделей, описывающих события устройства
        /// типа Состояния контрольной панели
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список моделей</returns>
        private List<MonitoringEventGroupModel> GetControlPanelStatesEventsGroup(ITransmitterDevice device)
        {
            // This group method is private, but the list it attaches comes from the virtual
            // EventsControlPanelState, which is where a derived factory can change the panel
            // states.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.TransmitterStatesEventsGroup, TransmitterStatesEventsGroupDescription)
                .AddEvents(EventsControlPanelState(device))
                .Build();
        }

        /// <summary>
        /// События состояний контрольной панели
        /// </summary>
        /// <param name="device">Передатчик</param>
        /// <returns>Список событий</returns>
        protected virtual List<MonitoringEventModelBase> EventsControlPanelState(ITransmitterDevice device)
        {
            // Begin and end entries share code 9 of the StateBegin and StateEnd types; code 8 of
            // the same types is used for the jamming pair in the monitoring centre list.
            return new List<MonitoringEventModelBase>
            {
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_SERVICE_BEGIN,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 9),
                    IsStatusEvent = false
                },
                new TransmitterMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_SERVICE_END,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 9),
                    IsStatusEvent = false
                }
            };
        }
    }
}
