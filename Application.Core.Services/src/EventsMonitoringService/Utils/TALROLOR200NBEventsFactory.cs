/*
 * Builds the list of monitoring events a user can pick from for a TALROLOR200NB panel, by
 * overriding hooks of TALROLOREventsFactoryBase. GetEvents casts the device to ITalrolorDevice and
 * passes it through ten group builders in a fixed sequence. Most of those builders are inherited;
 * the partition and emergency groups are private to this class, and the peripheral group is
 * overridden here. Each group is put together with an EventsGroupsBuilder from lists of
 * TalrolorMonitoringEventModel, and every entry pairs a display name from Resource with a
 * MonitoringEventBase holding an event type and a number. Only the partition lists grow with
 * device.Counts.Partitions; the rest are fixed, and every call builds fresh lists.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Services.EventsMonitoringService.Utils {
    /// <summary>
    /// Класс-фабрика событий TALROLOR200NB
    /// </summary>
    public class TALROLOR200NBEventsFactory : TALROLOREventsFactoryBase {
        /// <summary>
        /// Название группы "Клавиатура"
        /// </summary>
        protected override string PeripheralsEventsGroupName {
            // The keypad resource strings replace the base's peripheral wording, so the peripheral
            // group built below is shown to users as a keypad group.
            get { return Resource.KeypadsEventsGroup; }
        }

        /// <summary>
        /// Описание группы события клавиатурного модуля
        /// </summary>
        protected override string PeripheralsEventsGroupDescription {
            // Paired with the name above; both are read in GetPeripheralsEventsGroup when the
            // group header is added.
            get { return Resource.KeypadsEventsGroupDescription; }
        }

        /// <summary>
        /// Тип прибора
        /// </summary>
        public override DeviceType Type {
            // Tells which device type this factory serves; the value is a constant, so every
            // instance reports the same type.
            get { return DeviceType.TALROLOR200NB; }
        }

        /// <summary>
        /// Получить список групп событий
        /// </summary>
        /// <param name="device">Прибор</param>
        /// <returns>Список групп событий</returns>
        public override MonitoringEventGroupsModel GetEvents(IDevice device) {
            // Only panels that expose the TALROLOR interface get a catalogue. Any other device gives
            // null rather than an empty model, so callers must check for null.
            var cx200NB = device as ITalrolorDevice;
            if (cx200NB == null)
                return null;

            // Each Get...EventsGroup call returns a list of groups that AddGroups appends, and the
            // calls run in the order written. Builders not declared in this class are inherited
            // from the base. The partition and emergency groups come from the private methods
            // below.
            return new EventsGroupsBuilder()
                .AddGroups(GetAlarmFromDetectorsEventsGroup(cx200NB))
                .AddGroups(GetDetectorsTamperEventsGroup(cx200NB))
                .AddGroups(GetOutputsEventsGroup(cx200NB))
                .AddGroups(GetPeripheralsEventsGroup(cx200NB))
                .AddGroups(GetControlPanelPowerEventsGroup(cx200NB))
                .AddGroups(GetTALROLOR200NBPartitionEventsGroup(cx200NB))
                .AddGroups(GetTALROLOR200NBEventsOfEmergencyEventsGroup(cx200NB))
                .AddGroups(GetControlPanelStatesEventsGroup(cx200NB))
                .AddGroups(GetCommunicationWithMonitoringCenterEventsGroup(cx200NB))
                .AddGroups(GetInformationEventsGroup(cx200NB))
                .Build();
        }                                                                                 
                                                                               
        /// <summary>
        /// Метод получения группы события Разделов
        /// </summary>
        /// <param name="device">TALROLOR200NB</param>
        /// <returns>Группа события Разделов</returns>
        private List<MonitoringEventGroupModel> GetTALROLOR200NBPartitionEventsGroup(ITalrolorDevice device)
        {
            // Three subgroups, one each for full arm, stay arm and disarm, each holding one event
            // per partition; the subgroup description argument is null. With four partitions the
            // group holds twelve events, four per subgroup.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.PartitionEventsGroup, Resource.PartitionEventsGroupDescription)
                .AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM_FULL, null, EventsPartitionsFullArm(device))
                .AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM_STAY, null, EventsPartitionsArmStay(device))
                .AddSubGroup(Resource.MonitorEventEvent_PARTITION_DISARM, null, EventsPartitionsDisarming(device))
                .Build();
        }

        /// <summary>
        /// Метод получения группы события События ВЫХОДОВ
        /// </summary>
        /// <param name="device">TALROLOR200NB</param>
        /// <returns>Группа события События ВЫХОДОВ</returns>
        private List<MonitoringEventGroupModel> GetTALROLOR200NBEventsOfEmergencyEventsGroup(ITalrolorDevice device)
        {
            // Unlike the partition group, keypad alarms and output events go in as flat events
            // under the group header with no subgroups. The keypad list is added first, then the
            // outputs list.
            return new EventsGroupsBuilder()
                .AddGroup(Resource.EventsOfEmergencyEventsGroup, Resource.EventsOfEmergencyEventsGroupDescription)
                // Тревоги клавиатур
                .AddEvents(EventsKeypadAlarms(device))
                // Цепи управления
                .AddEvents(EventsAuxOutputs(device))
                .Build();
        }

        /// <summary>
        /// Получить группу событий Периферийных устройств
        /// </summary>
        /// <param name="device">Контейнер передачи данных</param>
        /// <returns>Группы событий Периферийных устройств</returns>
        protected override List<MonitoringEventGroupModel> GetPeripheralsEventsGroup(ITalrolorDevice device)
        {
            // Four subgroups cover communication lost and returned and tamper begin and end, each
            // filled by an inherited list builder. AddEvents then appends the six flat events from
            // EventsPeripheralsGroup. Power failure and restore appear only in that flat list,
            // since they have no subgroup. Titles pass through StripMarks, the same way the flat
            // event names are built.
            return new EventsGroupsBuilder()
                .AddGroup(PeripheralsEventsGroupName, PeripheralsEventsGroupDescription)
                .AddSubGroup(Resource.MonitorEventEvent_PERIPHERAL_LOST.StripMarks(), null, EventsPheripheralCommunicationLost(device))
                .AddSubGroup(Resource.MonitorEventEvent_PERIPHERAL_RETURN.StripMarks(), null, EventsPheripheralCommunicationRestore(device))
                .AddSubGroup(Resource.MonitorEventEvent_PERIPHERAL_TAMPER.StripMarks(), null, EventsPeripheralTamperBegin(device))
                .AddSubGroup(Resource.MonitorEventEvent_PERIPHERAL_TAMPER_RESTORE.StripMarks(), null, EventsPeripheralTamperRestore(device))
                .AddEvents(EventsPeripheralsGroup(device))
                .Build();
        }

        /// <summary>
        /// Получить группу событий Периферийных устройств
        /// </summary>
        /// <param name="device">Контейнер передачи данных</param>
        /// <returns>Группы событий Периферийных устройств</returns>
        protected override List<MonitoringEventModelBase> EventsPeripheralsGroup(ITalrolorDevice device) {
            // Six fixed keypad events, all with device number 0, so the entries do not vary with
            // the panel's configuration. Each one is marked as not an SMS notification event.
            return new List<MonitoringEventModelBase> {
                new TalrolorMonitoringEventModel {
                    // StripMarks is applied to the resource text just as for the subgroup titles
                    // in GetPeripheralsEventsGroup, which keeps the two sets of names identical.
                    Name = Resource.MonitorEventEvent_PERIPHERAL_LOST.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadCommunicationLost, 0),
                    IsSmsNotificationEvent = false,
                },
                new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PERIPHERAL_RETURN.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadCommunicationRestore, 0),
                    IsSmsNotificationEvent = false,
                },
                new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PERIPHERAL_TAMPER.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadTamper, 0),
                    IsSmsNotificationEvent = false,
                },
                new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PERIPHERAL_TAMPER_RESTORE.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadTamperRestore, 0),
                    IsSmsNotificationEvent = false,
                },
                new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PERIPHERAL_POWER_FAILURE.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadPowerFailure, 0),
                    IsSmsNotificationEvent = false,
                },
                new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PERIPHERAL_POWER_RESTORE.StripMarks(),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadPowerRestore, 0),
                    IsSmsNotificationEvent = false,
                },
            };
        }

        /// <summary>
        /// Перечень событий ВЫХОДОВ
        /// </summary>
        /// <param name="device">TALROLOR200NB</param>
        /// <returns>Перечень событий ВЫХОДОВ</returns>
        protected override List<MonitoringEventModelBase> EventsAuxOutputs(ITalrolorDevice device)
        {
            // Six events in three failure/restore pairs, numbered 0, 1 and 2. Number 0 takes the
            // keypad-specific resource strings, and 1 and 2 use the shared output template. These
            // entries do not set IsSmsNotificationEvent, so it keeps the model's default.
            return new List<MonitoringEventModelBase>
            {
                new TalrolorMonitoringEventModel
                {
                    // The entries at number 0 use their own resource strings with no placeholder.
                    // The numbered outputs below fill "{1}" in a shared template; if that template
                    // lacked "{1}", Replace would return it unchanged and outputs 1 and 2 would
                    // show the same name.
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE_KEYPAD,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 0)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE_KEYPAD,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 0)
                },
                // Питние на 1-м выходе 
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}", "1"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 1)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}", "1"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 1)
                },  
                // Питние на 2-м выходе
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}", "2"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 2)
                },
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}", "2"),
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 2)
                }
            };
        }

        /// <summary>
        /// Список событий Состояния блока
        /// </summary>
        /// <param name="device">TALROLOR</param>
        /// <returns>Список событий Состояния блока</returns>
        protected override List<MonitoringEventModelBase> EventsControlPanelState(ITalrolorDevice device)
        { 
            // Entries differ by the pair of event type and number, not by the number alone. For
            // example, 9 appears both as a Notification and as the StateBegin/StateEnd pair. All
            // six are excluded from SMS notification.
            return new List<MonitoringEventModelBase>
            {
                // Бит ‘3’ Сброс модема
                new TalrolorMonitoringEventModel
                {
                    // Notification entries are numbered 3, 9, 10 and 18 in this list and 1, 4, 6
                    // and 7 in EventsCommunicationWithMonitoringCenter. The two lists therefore
                    // share the Notification type without repeating a number.
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 3),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘9’ Проблема в передаче данных FIFO
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_FAILURE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 9),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘10’ Переполнение буфера на передачу
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_OVERFLOW,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 10),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘18’ Потеря синхронизации времени
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_LOST,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 18),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘9’ Вход в режим сервиса
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_SERVICE_BEGIN,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 9),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘9’ Выход с режима сервиса
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_SERVICE_END,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 9),
                    IsSmsNotificationEvent = false,
                }
            };
        }

        /// <summary>
        /// Перечень событий Тревоги КЛАВИАТУРЫ
        /// </summary>
        /// <param name="device">TALROLOR200NB</param>
        /// <returns>Перечень событий Тревоги КЛАВИАТУРЫ</returns>
        protected override List<MonitoringEventModelBase> EventsKeypadAlarms(ITalrolorDevice device)
        {
            // The four KeypadAlarm entries are told apart only by their numbers 30, 10, 40 and 20,
            // and the duress entry uses the AccessCode type with number 1. These numbers are fixed
            // and do not depend on the device's counts.
            return new List<MonitoringEventModelBase>
            {
                new TalrolorMonitoringEventModel
                {
                    // None of these five entries sets IsSmsNotificationEvent, unlike the panel
                    // state and peripheral lists, which set it to false.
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
        /// Перечень событий ПОЛНОЙ охраны РАЗДЕЛОВ
        /// </summary>
        /// <param name="device">GPRS канал типа TALROLOR200NB</param>
        /// <returns>Список событий ПОЛНОЙ охраны РАЗДЕЛОВ</returns>
        protected override List<MonitoringEventModelBase> EventsPartitionsFullArm(ITalrolorDevice device)
        {
            // Builds one full-arm event per partition, numbered by the zero-based partition index.
            // With zero partitions the loop does not run, an empty list is returned, and the
            // subgroup receives an empty list.
            var events = new List<MonitoringEventModelBase>();

            // The partition count is read at each loop test. With 3 partitions, for example, i
            // takes 0, 1 and 2, and the events carry numbers 0, 1 and 2.
            for (var i = 0; i < device.Counts.Partitions; i++) {
                // All three partition lists tag their entries with the same MonitoringGroupType,
                // so the tag alone does not tell full arm, stay arm and disarm apart; the event
                // type and number do.
                var monitoringEvent = new TalrolorMonitoringEventModel {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM_FULL,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.StayArmingOrStayArmedPartitionChanged
                };
                events.Add(monitoringEvent);
            }

            return events;
        }

        /// <summary>
        /// Перечень событий охраны на ВХОД/ВЫХОД РАЗДЕЛОВ
        /// </summary>
        /// <param name="device">GPRS канал типа TALROLOR200NB</param>
        /// <returns>Список событий охраны на ВХОД/ВЫХОД РАЗДЕЛОВ</returns>   
        protected override List<MonitoringEventModelBase> EventsPartitionsArmStay(ITalrolorDevice device)
        {
            // Stay-arm events share the PartitionArm type with full arm, so they get numbers
            // placed after the full-arm range to keep the two sets distinct.
            var events = new List<MonitoringEventModelBase>();

            for (var i = 0; i < device.Counts.Partitions; i++) {
                // With 4 partitions, full arm uses numbers 0–3 and stay arm uses 4–7 for
                // partitions 0–3. The byte cast keeps only the low 8 bits, so the two ranges stay
                // separate only while twice the partition count is at most 256.
                var monitoringEvent = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_PARTITION_ARM_STAY,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)(device.Counts.Partitions + i)),
                    MonitoringGroupType = MonitoringGroupType.StayArmingOrStayArmedPartitionChanged
                };
                // The virtual number is set to the plain index i, so each entry still carries the
                // unshifted partition index even though its event number is offset. With 4
                // partitions, for example, number 5 gets virtual number 1.
                monitoringEvent.SetVirtualNumber((byte)i);
                events.Add(monitoringEvent);
            }    

            return events;                      
        }
        
        /// <summary>
        /// Перечень событий СНЯТИЯ РАЗДЕЛОВ
        /// </summary>
        /// <param name="device">GPRS канал типа TALROLOR200NB</param>
        /// <returns>Список событий СНЯТИЯ РАЗДЕЛОВ</returns>        
        protected override List<MonitoringEventModelBase> EventsPartitionsDisarming(ITalrolorDevice device)
        {
            // Disarm has its own PartitionDisarm type, so unlike stay arm it needs no offset and
            // numbers partitions 0 to Partitions−1, as full arm does.
            var events = new List<MonitoringEventModelBase>();

            // The bound is the same as in the other two partition loops, so for a given device all
            // three subgroups hold the same number of entries.
            for (var i = 0; i < device.Counts.Partitions; i++) {
                var monitoringEvent = new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_PARTITION_DISARM,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionDisarm, (byte)i),
                    MonitoringGroupType = MonitoringGroupType.StayArmingOrStayArmedPartitionChanged
                };
                events.Add(monitoringEvent);
            }
            // The list is created fresh on each call, so a caller may change it without affecting
            // catalogues built later.
            return events;
        }

        /// <summary>
        /// Перечень событий Состояния КОНТРОЛЬНО-ПРИБОРНОГО ПРИБОРА
        /// </summary>
        /// <param name="device">GPRS канал типа TALROLOR200NB</param>
        /// <returns>Список событий Состояния КОНТРОЛЬНО-ПРИБОРНОГО ПРИБОРА</returns>
        protected override List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITalrolorDevice device)
        {
            // Six fixed events: four Notification bits and a StateBegin/StateEnd pair that share
            // number 8. The four notifications set IsSmsNotificationEvent to false, while the pair
            // leaves it at the default.
            return new List<MonitoringEventModelBase>
            {
                // Бит ‘1’ События Обновления Часов Канала
                new TalrolorMonitoringEventModel
                {
                    // The two watchdog entries below take their names from state resources but are
                    // still raised as Notification events, with numbers 6 and 7.
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 1),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘4’ События Обновления Конфигурации
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 4),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘6’ Событие Сторожевого Таймера Cim200
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 6),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘7’ Событие Сторожевого Таймера Вне cim200
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 7),
                    IsSmsNotificationEvent = false,
                },
                // Бит ‘8’ Начало Глушения 
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_STATE_BEGIN__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 8)
                },
                // Бит ‘8’ Конец Глушения
                new TalrolorMonitoringEventModel
                {
                    Name = Resource.MonitorEventEvent_STATE_END__States__JAMMING,
                    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 8)
                }
            };
        }
    }
}
