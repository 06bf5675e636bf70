/*
 * Builds the catalogue of monitoring events offered for a TALROLOR-230NWB control panel. The
 * catalogue is a tree of groups and sub-groups of TalrolorMonitoringEventModel entries, and each
 * entry pairs a resource-string name with a MonitoringEventBase made of an event type and a
 * number. GetEvents casts the device to ITalrolorDevice and chains eleven group methods into an
 * EventsGroupsBuilder, and the protected overrides below supply the model-specific event lists.
 * Some lists are fixed tables; others are generated from device.Counts, so their length follows
 * the partition and wireless-output counts. Begin and end events share a number and use an event
 * type and that type plus one. The methods here keep no state of their own, and each call builds
 * new lists.
 */
namespace Application.Core.Services.EventsMonitoringService.Utils
{
    using System.Collections.Generic;
    using Application.Core;
    using Application.Core.Domain.Device;
    using Application.Core.Domain.Device.TalrolorDevice;
    using Application.Core.Domain.Monitoring.MonitoringEvent;
    using Application.Core.Domain.MonitoringEvent;
    using Application.Core.Models;
    using Application.Core.Models.MonitoringEvent;
    using Application.Core.Resources;

    /// <summary>
    /// Класс фабрики событий модуля TALROLOR-230NWB.
    /// </summary>
    public class TALROLOR230NWBEventsFactory : TALROLOREventsFactoryBase
    {
        /// <summary>
        /// Title of the outputs group; this model uses the wired-outputs resource. Wireless outputs
        /// appear instead as the siren on and off sub-groups in GetPeripheralsEventsGroup below.
        /// </summary>
        protected override string OutputsEventsGroupName => Resource.WiredOutputs;
        
        /// <summary>
        /// Used as the group title by the AddGroup call in GetPeripheralsEventsGroup; the
        /// description below is passed alongside it.
        /// </summary>
        protected override string PeripheralsEventsGroupName => Resource.SirensAndKeypadsEventsGroup;

        /// <summary>
        /// Passed as the second argument of that same AddGroup call, so title and description
        /// always travel together.
        /// </summary>
        protected override string PeripheralsEventsGroupDescription => Resource.SirensAndKeypadsEventsGroupDescription;

        /// <summary>
        /// Метод получения типа устройства
        /// </summary>
        public override DeviceType Type => DeviceType.TALROLOR230NWB;

        /// <summary>
        /// Метод получения событий пульта
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события пульта</returns>
        public override MonitoringEventGroupsModel GetEvents(IDevice device)
        {
            var partitionsEvents = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                partitionsEvents.Add(new List<TalrolorMonitoringEventModel>());
            }

            var outputs = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < device.Counts.WiredOutputs; i++)
            {
                outputs.Add(new List<TalrolorMonitoringEventModel>());
            }

            var zones = new List<ICollection<TalrolorMonitoringEventModel>>();
            for (var i = 0; i < device.Counts.Zones; i++)
            {
                zones.Add(new List<TalrolorMonitoringEventModel>());
            }

            // Anything that is not an ITalrolorDevice yields null rather than an empty result, so
            // callers must handle null. The per-partition, output and zone lists built above are
            // not passed on to the builder.
            var talrolor = device as ITalrolorDevice;
            if (talrolor is null)
            {
                return null;
            }

            // The groups are handed to the builder in this call order. Only
            // GetPeripheralsEventsGroup is overridden in this class; the other ten group methods
            // are declared outside it and receive the same ITalrolorDevice.
            return new EventsGroupsBuilder()
                .AddGroups(this.GetAlarmFromDetectorsEventsGroup(talrolor))
                .AddGroups(this.GetDetectorsTamperEventsGroup(talrolor))
                .AddGroups(this.GetOutputsEventsGroup(talrolor))
                .AddGroups(this.GetPeripheralsEventsGroup(talrolor))
                .AddGroups(this.GetControlPanelPowerEventsGroup(talrolor))
                .AddGroups(this.GetDetectorsStateEventsGroup(talrolor))
                .AddGroups(this.GetPartitionEventsGroup(talrolor))
                .AddGroups(this.GetEventsOfEmergencyEventsGroup(talrolor))
                .AddGroups(this.GetControlPanelStatesEventsGroup(talrolor))
                .AddGroups(this.GetCommunicationWithMonitoringCenterEventsGroup(talrolor))
                .AddGroups(this.GetInformationEventsGroup(talrolor))
                .Build();
        }

        /// <summary>
        /// Метод получения событий состояния пульта
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события состояния пульта</returns>
        protected override List<MonitoringEventModelBase> EventsControlPanelState(ITalrolorDevice device)
        {
            // Returns a fixed table that does not read the device. The four Notification codes and
            // the service begin and end pair all set IsSmsNotificationEvent to false. StateBegin +
            // 1 is enum arithmetic that yields the next MonitoringEventType value, so the begin
            // and end events differ only in type and share number 9.
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel()
                {
                    // Notification numbers are not contiguous: 3, 9, 10 and 18 appear here, and 1,
                    // 4, 6 and 7 appear in EventsCommunicationWithMonitoringCenter. A new entry
                    // must not reuse a number already taken by the other list.
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 3),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_FAILURE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 9),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_OVERFLOW,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 10),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_LOST,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 18),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_SERVICE_BEGIN,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 9),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_SERVICE_END,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin + 1, 9),
                    IsSmsNotificationEvent = false
                },
            };
        }

        /// <summary>
        /// Метод получения доп.событий пульта
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список доп.событий пульта</returns>
        protected override List<MonitoringEventModelBase> EventsAuxOutputs(ITalrolorDevice device)
        {
            // Three failure and restore pairs, each built as PowerOutFailure and PowerOutFailure +
            // 1 with the same number. None of these entries sets IsSmsNotificationEvent.
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel()
                {
                    // Number 0 is paired with the keypad-named resources. Numbers 1 and 2 use the
                    // generic resource, and string.Replace swaps the literal text "{1}" for the
                    // same digit, so the name and the number stay in step. If the resource lacks
                    // that exact token, the name is used unchanged and both outputs get identical
                    // names.
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE_KEYPAD,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 0)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE_KEYPAD,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure + 1, 0)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}", "1"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 1)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}", "1"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure + 1, 1)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}", "2"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 2)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}", "2"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure + 1, 2)
                }
            };
        }

        /// <summary>
        /// Метод получения событий Периферийных устройств
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события Периферийных устройств</returns>
        protected override List<MonitoringEventGroupModel> GetPeripheralsEventsGroup(ITalrolorDevice device)
        {
            // Builds one group with ten sub-groups, each given a null second argument, and then
            // adds the flat list from EventsPeripheralsGroup to the same group. The siren
            // sub-groups come from the generators in this class and the private helpers below. The
            // communication and tamper sub-groups come from methods declared outside this class.
            return new EventsGroupsBuilder()
                .AddGroup(this.PeripheralsEventsGroupName, this.PeripheralsEventsGroupDescription)
                .AddSubGroup(Resource.WirelessOutputsActivatedGroupDescription, null, this.EventsSirensOn(device))
                .AddSubGroup(Resource.WirelessOutputsDeactivatedGroupDescription, null, this.EventsSirensOff(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralCommunicationLost,
                    null,
                    this.EventsPheripheralCommunicationLost(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralCommunicationReturn,
                    null,
                    this.EventsPheripheralCommunicationRestore(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralTamperBegin,
                    null,
                    this.EventsPeripheralTamperBegin(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralTamperRestore,
                    null,
                    this.EventsPeripheralTamperRestore(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralPowerFailure, 
                    null, 
                    this.EventsPeripheralPowerFailure(device))
                .AddSubGroup(
                    Resource.MonitoringEventPeripheralPowerRestore, 
                    null, 
                    this.EventsPeripheralPowerRestore(device))
                .AddSubGroup(
                    Resource.WirelessOutputsBatteryLowGroupDescription, 
                    null, 
                    this.EventsPeripheralLowPowerBegin(device))
                .AddSubGroup(
                    Resource.WirelessOutputsBatteryRestoreGroupDescription, 
                    null, 
                    this.EventsPeripheralLowPowerEnd(device))
                .AddEvents(this.EventsPeripheralsGroup(device))
                .Build();
        }

        /// <summary>
        /// Power failure for peripherals is reported under KeypadPowerFailure. Both a controller
        /// name and a siren name are passed, together with false as the last argument.
        /// </summary>
        private List<MonitoringEventModelBase> EventsPeripheralPowerFailure(ITalrolorDevice device)
        {
            return this.EventsPheripherals(
                device, 
                MonitoringEventType.KeypadPowerFailure,
                null,
                Resource.MonitorEventEvent_CONTROLLER_POWER_FAILURE,
                Resource.MonitorEventEvent_SIREN_POWER_FAILURE,
                false);
        }

        /// <summary>
        /// The restore counterpart uses the next enum value, KeypadPowerFailure + 1, with the same
        /// resource pattern and flag as the failure helper.
        /// </summary>
        private List<MonitoringEventModelBase> EventsPeripheralPowerRestore(ITalrolorDevice device)
        {
            return this.EventsPheripherals(
                device, 
                MonitoringEventType.KeypadPowerFailure + 1,
                null,
                Resource.MonitorEventEvent_CONTROLLER_POWER_RESTORE,
                Resource.MonitorEventEvent_SIREN_POWER_RESTORE,
                false);
        }

        /// <summary>
        /// Unlike the power helpers, this passes null in place of the controller name and true as
        /// the last argument, so only the siren name is supplied for low-battery events.
        /// </summary>
        private List<MonitoringEventModelBase> EventsPeripheralLowPowerBegin(ITalrolorDevice device)
        {
            return this.EventsPheripherals(
                device, 
                MonitoringEventType.SirenLowBatteryBegin,
                null,
                null,
                Resource.MonitorEventEvent_SIREN_LOW_POWER_BEGIN,
                true);
        }

        /// <summary>
        /// The low-battery end event uses SirenLowBatteryBegin + 1 with the same null and true
        /// arguments as the begin helper above.
        /// </summary>
        private List<MonitoringEventModelBase> EventsPeripheralLowPowerEnd(ITalrolorDevice device)
        {
            return this.EventsPheripherals(
                device,
                MonitoringEventType.SirenLowBatteryBegin + 1,
                null,
                null,
                Resource.MonitorEventEvent_SIREN_LOW_POWER_END,
                true);
        }

        /// <summary>
        /// Метод получения события переферии
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список событий переферии</returns>
        protected override List<MonitoringEventModelBase> EventsPeripheralsGroup(ITalrolorDevice device)
        {
            // Eight fixed entries, all with number 0, in begin and end pairs. Their names reuse
            // the sub-group titles set in GetPeripheralsEventsGroup, and each sets
            // IsSmsNotificationEvent to false. The result does not depend on the device.
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel()
                { 
                    Name = Resource.MonitoringEventPeripheralCommunicationLost,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadCommunicationLost, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitoringEventPeripheralCommunicationReturn,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadCommunicationRestore, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitoringEventPeripheralTamperBegin,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadTamper, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitoringEventPeripheralTamperRestore,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadTamper + 1, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitoringEventPeripheralPowerFailure,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadPowerFailure, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitoringEventPeripheralPowerRestore,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadPowerFailure + 1, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.WirelessOutputsBatteryLowGroupDescription,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.SirenLowBatteryBegin, 0),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.WirelessOutputsBatteryRestoreGroupDescription,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.SirenLowBatteryBegin + 1, 0),
                    IsSmsNotificationEvent = false
                }
            };
        }

        /// <summary>
        /// Метод получения событий о включении сирен
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список событий о включении сирен</returns>
        protected List<MonitoringEventModelBase> EventsSirensOn(ITalrolorDevice device)
        {
            // Produces one OutputOn event per wireless output and none when WirelessOutputs is 0.
            // Event numbers continue after the wired outputs instead of restarting at 1.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.WirelessOutputs; i++)
            {
                var outputNumber = i + 1;
                // Wireless outputs are numbered after the wired ones. For example, with
                // WiredOutputs = 2 and WirelessOutputs = 3, i runs 0..2, outputNumber runs 1..3,
                // and the event numbers are 3, 4 and 5. The sum must stay within 0..255 to fit the
                // byte cast below.
                var outputVirtualNumber = device.Counts.WiredOutputs + outputNumber;

                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_SIREN_ON,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn, (byte)outputVirtualNumber)
                };

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения событий о выключении сирен
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список событий о выключении сирен</returns>
        protected List<MonitoringEventModelBase> EventsSirensOff(ITalrolorDevice device)
        {
            // Mirrors EventsSirensOn with OutputOn + 1. The on and off events for one siren
            // therefore share the same virtual number, and the two methods must keep the same
            // numbering rule.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.WirelessOutputs; i++)
            {
                var outputNumber = i + 1;
                // Uses the same offset as EventsSirensOn. With WiredOutputs = 2, the first
                // wireless siren's off event is also number 3.
                var outputVirtualNumber = device.Counts.WiredOutputs + outputNumber;

                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_SIREN_OFF,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn + 1, (byte)outputVirtualNumber)
                };

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения событий тревог с  брелоков
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает список событий тревог с  брелоков</returns>
        protected override List<MonitoringEventModelBase> EventsKeypadAlarms(ITalrolorDevice device)
        {
            // A fixed list of four KeypadAlarm entries and one AccessCode entry. The KeypadAlarm
            // numbers 30, 10, 40 and 20 are listed out of numeric order. The order is kept as
            // written, and no entry sets IsSmsNotificationEvent.
            return new List<MonitoringEventModelBase>
            {
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_KEYPAD_ALARM_BURGLARY,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 30)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_KEYPAD_ALARM_FIRE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 10)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_KEYPAD_ALARM_FIRE_END,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 40)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_KEYPAD_ALARM_HELP,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 20)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_ACCESS_CODE_DURESS,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.AccessCode, 1)
                }
            };
        }

        /// <summary>
        /// Метод получения событий полной постановки на охрану
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события полной постановки на охрану</returns>
        protected override List<MonitoringEventModelBase> EventsPartitionsFullArm(ITalrolorDevice device)
        {
            // The full, stay and night arm events all use PartitionArm and divide the number space
            // into three consecutive blocks of device.Counts.Partitions values each. Full arm
            // takes the first block, so with 4 partitions it yields numbers 0..3.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                // No SetVirtualNumber call is made here because the event number already equals
                // the zero-based partition index i. All four partition methods tag their entries
                // with MonitoringGroupType.EventsOperativeControl.
                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM_FULL,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.EventsOperativeControl
                };

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения событий частичной постановки на охрану
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события частичной постановки на охрану</returns>
        protected override List<MonitoringEventModelBase> EventsPartitionsArmStay(ITalrolorDevice device)
        {
            // Stay arm occupies the second block. With 4 partitions, i = 0..3 gives event numbers
            // 4..7.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM_STAY,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)(device.Counts.Partitions + i)),
                    MonitoringGroupType = MonitoringGroupType.EventsOperativeControl
                };
                // The event number carries the block offset, so the plain zero-based partition
                // index i is set separately as the virtual number. The stay entry for partition i
                // therefore gets the same index that full arm uses as its event number.
                item.SetVirtualNumber((byte)i);

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения событий частичной постановки на охрану (ночной режим)
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события частичной постановки на охрану (ночной режим)</returns>
        protected override List<MonitoringEventModelBase> EventsPartitionsArmSleep(ITalrolorDevice device)
        {
            // Night arm occupies the third block. With 4 partitions, 2 * 4 + i gives numbers
            // 8..11. Three blocks must fit the byte cast, so Partitions above 85 would push 3 *
            // Partitions - 1 past 255.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM_NIGHT,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)((2 * device.Counts.Partitions) + i)),
                    MonitoringGroupType = MonitoringGroupType.EventsOperativeControl
                };
                // As in EventsPartitionsArmStay, the virtual number is the zero-based partition
                // index i, not the offset event number.
                item.SetVirtualNumber((byte)i);

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения события снятия с охраны
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события снятия с охраны</returns>
        protected override List<MonitoringEventModelBase> EventsPartitionsDisarming(ITalrolorDevice device)
        {
            // Disarm has its own event type, PartitionDisarm, so it needs no offset. The number is
            // the zero-based partition index, giving 0..Partitions-1, and the list is empty when
            // the device reports no partitions.
            var list = new List<MonitoringEventModelBase>();
            for (var i = 0; i < device.Counts.Partitions; i++)
            {
                var item = new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_PARTITION_DISARM,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionDisarm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.EventsOperativeControl
                };

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Метод получения события связи с пультом мониторинга
        /// </summary>
        /// <param name="device">Устройство</param>
        /// <returns>Возвращает события связи с пультом мониторинга</returns>
        protected override List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITalrolorDevice device)
        {
            // A fixed table of four Notification codes, all with IsSmsNotificationEvent set to
            // false, followed by a jamming begin and end pair built from StateBegin and StateBegin
            // + 1 with number 8. Unlike the service pair in EventsControlPanelState, the jamming
            // entries leave IsSmsNotificationEvent unset. Number 8 differs from the service pair's
            // 9, so the two StateBegin pairs do not collide.
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 1),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 4),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 6),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 7),
                    IsSmsNotificationEvent = false
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_STATE_BEGIN__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 8)
                },
                new TalrolorMonitoringEventModel()
                {
                    Name = Resource.MonitorEventEvent_STATE_END__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin + 1, 8)
                },
            };
        }
    }
}
