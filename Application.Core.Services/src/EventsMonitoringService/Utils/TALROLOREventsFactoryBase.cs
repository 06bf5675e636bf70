/*
 * Builds the catalogue of monitoring events a TALROLOR panel can report, as
 * TalrolorMonitoringEventModel entries gathered into titled groups for one device. Each concrete
 * Get...EventsGroup method creates its own EventsGroupsBuilder, adds a group heading, then adds
 * subgroups or flat lists produced by the Events... methods, and returns the built list. Nothing
 * is kept between calls, so the methods can be called in any order. The Events... methods either
 * return fixed panel-wide entries or loop over device.Counts (zones, wired and wireless outputs,
 * partitions, wired keypads) to emit one entry per item, numbered through the index passed to
 * MonitoringEventBase. Each entry pairs a localized name and a device-side type and index with
 * optional smart-home zone and panel event descriptors.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Tcl.Domain;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Zone;
using Application.Core.Utils;
using System.Collections.Generic;
using Resource = Application.Core.Resources.Resource;
using System;


namespace Application.Core.Services.EventsMonitoringService.Utils
{
    /// <summary>
    /// Base catalogue of TALROLOR panel events. Fixed lists cover panel-wide events, and loops scale
    /// lists by device.Counts: zones, outputs and partitions. Subclasses supply GetEvents and the
    /// peripherals group, and can override the virtual lists and descriptions.
    /// </summary>
    public abstract class TALROLOREventsFactoryBase : IEventsFactory
    {
        #region |   Groups   |        
        /// <summary>
        /// Group descriptions are virtual so a panel variant can swap the text. Most group titles
        /// are read straight from Resource inside each Get...EventsGroup method; only the outputs
        /// and peripherals titles below can be overridden.
        /// </summary>
        protected virtual string AlarmFromDetectorsEventsGroupDescription => Resource.AlarmFromDetectorsEventsGroupDescription;
        protected virtual string DetectorsTamperEventsGroupDescription => Resource.DetectorsTamperEventsGroupDescription;
        /// <summary>
        /// GetOutputsEventsGroup reads this property instead of a fixed Resource title, so a
        /// subclass can rename the outputs group.
        /// </summary>
        protected virtual string OutputsEventsGroupName => Resource.OutputsEventsGroup;
        protected virtual string OutputsEventsGroupDescription => Resource.OutputsEventsGroupDescription;
        protected virtual string ControlPanelPowerEventsGroupDescription => Resource.ControlPanelPowerEventsGroupDescription;
        protected virtual string DetectorsStateEventsGroupDescription => Resource.DetectorsStateEventsGroupDescription;
        protected virtual string PartitionEventsGroupDescription => Resource.PartitionEventsGroupDescription;
        /// <summary>
        /// Both peripherals strings default to empty; subclasses override them to give their
        /// peripherals group visible text.
        /// </summary>
        protected virtual string PeripheralsEventsGroupName => string.Empty;        
        protected virtual string PeripheralsEventsGroupDescription => string.Empty;
        protected virtual string EventsOfEmergencyEventsGroupDescription => Resource.EventsOfEmergencyEventsGroupDescription;
        protected virtual string ControlPanelStatesEventsGroupDescription => Resource.ControlPanelStatesEventsGroupDescription;
        protected virtual string CommunicationWithMonitoringCenterEventsGroupDescription => Resource.CommunicationWithMonitoringCenterEventsGroupDescription;
        protected virtual string InformationEventsGroupDescription => Resource.InformationEventsGroupDescription;
        #endregion

        /// <summary>
        /// Defaults to TALROLOR_4; derived factories override this for other panel types.
        /// </summary>
        public virtual DeviceType Type => DeviceType.TALROLOR_4;

        /// <summary>
        /// Entry point reached through IEventsFactory. It receives the general IDevice, while every
        /// helper here takes ITalrolorDevice, so an implementation has to supply that more specific
        /// type before calling them.
        /// </summary>
        public abstract MonitoringEventGroupsModel GetEvents(IDevice device);

        /*--------------------------------------GROUPS -----------------------------------------*/                

        protected abstract List<MonitoringEventGroupModel> GetPeripheralsEventsGroup(ITalrolorDevice device);

        /// <summary>
        /// Each zone-indexed list becomes its own subgroup, titled with the same Resource text the
        /// entries use as their names. With 8 zones this yields one group with four subgroups of 8
        /// entries each, 32 entries in all.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetAlarmFromDetectorsEventsGroup(ITalrolorDevice device)
        {
            // A new builder per call keeps groups built in different calls, or for different
            // devices, from mixing.
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						// AddGroup is called before the subgroups are added, and Build ends the
						// chain and produces the returned list.
						return eventsGroups
				.AddGroup(Resource.AlarmFromDetectorsEventsGroup, AlarmFromDetectorsEventsGroupDescription)
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_ARM, null, EventsInputsArm(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_DISARM, null, EventsInputsDisarm(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_LOCK, null, EventsInputsLock(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_UNLOCK, null, EventsInputsUnlock(device))
				.Build();
        }

        /// <summary>
        /// Two zone-scaled subgroups, tamper begin and tamper restore. Each has one entry per zone,
        /// and each entry carries both a zone and a panel smart-home event.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetDetectorsTamperEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(Resource.DetectorsTamperEventsGroup, DetectorsTamperEventsGroupDescription)
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_TAMPER, null, EventsInputsTamperBegin(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_TAMPER_RESTORE, null, EventsInputsTamperRestore(device))
				.Build();
        }

        /// <summary>
        /// The on and off lists go through the virtual EventsOutputsOn and EventsOutputsOff, so a
        /// subclass can add wireless outputs there. The failure and restore lists are called
        /// directly and stay wired-only.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetOutputsEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(OutputsEventsGroupName, OutputsEventsGroupDescription)
				.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_ON, null, EventsOutputsOn(device))
				.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_OFF, null, EventsOutputsOff(device))
				.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_TAMPER, null, EventsOutputsFailure(device))
				.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_TAMPER_RESTORE, null, EventsOutputsRestore(device))
				.Build();
        }

        /// <summary>
        /// Flat group: the four panel power entries are added directly with AddEvents, with no
        /// subgroups.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetControlPanelPowerEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(Resource.ControlPanelPowerEventsGroup, ControlPanelPowerEventsGroupDescription)
				.AddEvents(EventsControlPanelPower(device))
				.Build();
        }

        /// <summary>
        /// Mixes two shapes. Per-zone subgroups come first: service, malfunction, and the SMS
        /// variants of detector power and communication events, flagged IsMonitoringEvent = false.
        /// Four single group-level entries follow, flagged IsGroupEvent and IsSmsNotificationEvent
        /// = false. Power and communication events therefore appear twice: once per zone for SMS
        /// and once as a single entry for monitoring.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetDetectorsStateEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(Resource.DetectorsStateEventsGroup, DetectorsStateEventsGroupDescription)
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_SERVICE_BEGIN, null, EventsInputsServiceBegin(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_SERVICE_END, null, EventsInputsServiceRestore(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_MALFUNCTION_BEGIN, null, EventsInputsMalfunctionBegin(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_MALFUNCTION_END, null, EventsInputsMalfunctionEnd(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_POWER_FAILURE, null, EventsDetectorsBatteryFailureSms(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_POWER_RESTORE, null, EventsDetectorsBatteryRestoreSms(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_LOST, null, EventsDetectorsCommunicationLostSms(device))
				.AddSubGroup(Resource.MonitorEventEvent_INPUT_RESTORE, null, EventsDetectorsCommunicationRestoreSms(device))
				.AddEvents(EventsDetectorsBatteryFailureMonitoring(device))
				.AddEvents(EventsDetectorsBatteryRestoreMonitoring(device))
				.AddEvents(EventsDetectorsCommunicationLostMonitoring(device))
				.AddEvents(EventsDetectorsCommunicationRestoreMonitoring(device))
				.Build();
        }

        /// <summary>
        /// Four partition subgroups, each with one entry per partition. All four sources are
        /// virtual, so a subclass can change the partition names or numbering.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetPartitionEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(Resource.PartitionEventsGroup, PartitionEventsGroupDescription)
				.AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM_FULL, null, EventsPartitionsFullArm(device))
				.AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM_STAY, null, EventsPartitionsArmStay(device))
				.AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM_NIGHT, null, EventsPartitionsArmSleep(device))
				.AddSubGroup(Resource.MonitorEventEvent_PARTITION_DISARM, null, EventsPartitionsDisarming(device))
				.Build();
        }

        /// <summary>
        /// Virtual so a subclass can change which emergency lists appear. The default adds keypad
        /// alarms, aux power outputs and keyswitch alarms, in that order.
        /// </summary>
        protected virtual List<MonitoringEventGroupModel> GetEventsOfEmergencyEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

						return eventsGroups
				.AddGroup(Resource.EventsOfEmergencyEventsGroup, EventsOfEmergencyEventsGroupDescription)
				.AddEvents(EventsKeypadAlarms(device))
				.AddEvents(EventsAuxOutputs(device))
				.AddEvents(EventsKeyswitchAlarms(device))
				.Build();
        }

        /// <summary>
        /// Flat group built from the overridable EventsControlPanelState list.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetControlPanelStatesEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

            return eventsGroups
                .AddGroup(Resource.ControlPanelStatesEventsGroup, ControlPanelStatesEventsGroupDescription)
                .AddEvents(EventsControlPanelState(device))
                .Build();            
        }

        /// <summary>
        /// Flat group from EventsCommunicationWithMonitoringCenter; the default list does not
        /// depend on any device counts.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetCommunicationWithMonitoringCenterEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

            return eventsGroups
                .AddGroup(Resource.CommunicationWithMonitoringCenterEventsGroup, CommunicationWithMonitoringCenterEventsGroupDescription)
                .AddEvents(EventsCommunicationWithMonitoringCenter(device))
                .Build();
        }

        /// <summary>
        /// Flat group from EventsInformation, whose default entries are all marked
        /// IsSmsNotificationEvent = false.
        /// </summary>
        protected List<MonitoringEventGroupModel> GetInformationEventsGroup(ITalrolorDevice device)
        {
            EventsGroupsBuilder eventsGroups = new EventsGroupsBuilder();

            return eventsGroups
                .AddGroup(Resource.InformationEventsGroup, InformationEventsGroupDescription)
                .AddEvents(EventsInformation(device))
                .Build();
        }

        /// <summary>
        /// Fixed list: the device argument is not read, so the default result is the same for every
        /// panel. Inline separators divide it into three blocks: service and notifications, SIM
        /// failures, and dual-SIM switching. Only the SIM1 failure and switch entries set
        /// MonitoringGroupType SimStates and a NameGrouped title; their SIM2 counterparts are
        /// placed in ControlPanelState without NameGrouped.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsControlPanelState(ITalrolorDevice device)
        {
            // Indices are only distinct within one MonitoringEventType. Notification 9
            // (FIFO_FAILURE) and StateBegin 9 (SERVICE) share a number and differ only by type.
            return new List<MonitoringEventModelBase>()
                {
                    /*---------------------------GROUP   SERVICE ----------------------------*/

                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET,DeviceEvent=new MonitoringEventBase(MonitoringEventType.Notification,3),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="MODEM_RESET"}},
                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_FAILURE,  DeviceEvent=new MonitoringEventBase(MonitoringEventType.Notification,9),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="FIFO_FAILURE"}},
                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__FIFO_OVERFLOW, DeviceEvent=new MonitoringEventBase(MonitoringEventType.Notification,10),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="FIFO_OVERFLOW"}},
                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_LOST,    DeviceEvent=new MonitoringEventBase(MonitoringEventType.Notification,18),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="TIME_LOST"}},
                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_SERVICE_BEGIN,DeviceEvent=new MonitoringEventBase(MonitoringEventType.StateBegin,9),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.STATE_BEGIN,Detail="SERVICE"}},
                    new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_SERVICE_END,    DeviceEvent=new MonitoringEventBase(MonitoringEventType.StateEnd,9),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.STATE_END,Detail="SERVICE"},},
                                        
                    /*---------------------------GROUP   SIM FAILURE ----------------------------*/

                    new TalrolorMonitoringEventModel() {Name=  Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_1,
                                                   MonitoringGroupType = MonitoringGroupType.SimStates,
                                                   NameGrouped = Resource.MonitorEventEvent_SIM_FAILURE,
                                                   DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure,4),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.FAILURE,Detail="SIM1"}},

                    new TalrolorMonitoringEventModel() {Name=  Resource.MonitorEventEvent_FAILURE_END__FailItems__SIM_1,
                                                   MonitoringGroupType = MonitoringGroupType.SimStates, 
                                                   NameGrouped = Resource.MonitorEventEvent_SIM_FAILURE_END,
                                                   DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd,4),SmartHomeTalrolorEvent=new TalrolorEvent(){Name = TalrolorEventType.FAILURE_END,Detail="SIM1"}},

                    new TalrolorMonitoringEventModel()
                    {
                        Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_2,
                        DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure, 5),
                        SmartHomeTalrolorEvent = new TalrolorEvent() { Name = TalrolorEventType.FAILURE, Detail = "SIM2" },
                        MonitoringGroupType = MonitoringGroupType.ControlPanelState
                    },

                    new TalrolorMonitoringEventModel()
                    {
                        Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__SIM_2,
                        DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd, 5),
                        SmartHomeTalrolorEvent = new TalrolorEvent() { Name = TalrolorEventType.FAILURE_END, Detail = "SIM2" },
                        MonitoringGroupType = MonitoringGroupType.ControlPanelState
                    },
                                        
                    /*---------------------------GROUP   DUAL GSM/SIM ----------------------------*/
                              new TalrolorMonitoringEventModel() {Name=  Resource.MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM1,
                                                   MonitoringGroupType = MonitoringGroupType.SimStates,
                                                   NameGrouped = Resource.MonitorEventEvent_DUALSIM_SWITCH,
                                                   DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,22),
                                                   SmartHomeTalrolorEvent = new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="USING_SIM1"}},

                    new TalrolorMonitoringEventModel()
                    {
                        Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM2,
                        DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 23),
                        MonitoringGroupType = MonitoringGroupType.ControlPanelState,
                        SmartHomeTalrolorEvent = new TalrolorEvent() { Name = TalrolorEventType.NOTIFICATION, Detail = "USING_SIM2" }
                    },

              };
        }

        /// <summary>
        /// Fixed list. The GSM watchdog entry has only a name and a DeviceEvent, while the GPRS
        /// watchdog maps to the CELLULAR_WATCHDOG Detail. Jamming uses StateBegin and StateEnd with
        /// the same index 8, so begin and end are told apart by type alone.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,1),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="TIME_UPDATE_OLD"}},
                new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED,         DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,4),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="CONFIG_CHANGED"}},
                new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG,                DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,6)},
                new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,                     DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,7),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="CELLULAR_WATCHDOG"}},
                new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_STATE_BEGIN__States__JAMMING,DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin,8),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.STATE_BEGIN,Detail="JAMMING"}},
                new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_STATE_END__States__JAMMING,    DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 8),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.STATE_END,Detail="JAMMING"}}
            };
        }

        /// <summary>
        /// Fixed list in which every entry sets IsSmsNotificationEvent = false. Notification 0 and
        /// AccessCode 0 share index 0 but differ by type.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsInformation(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__STARTUP, DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,0),IsSmsNotificationEvent=false,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="STARTUP"}},
                new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CLIP,DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification,5),IsSmsNotificationEvent=false,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.NOTIFICATION,Detail="CLIP"}},
                new TalrolorMonitoringEventModel() {Name = Resource.MonitorEventEvent_ACCESS_CODE_INVALID,DeviceEvent = new MonitoringEventBase(MonitoringEventType.AccessCode,0),IsSmsNotificationEvent=false,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.ACCESS_CODE,Detail="BAD_CODE"}}

            };
        }

        /// <summary>
        /// Keypad alarm indices run 0, 10, 20 and 30, with fire end at 40. The duress code is an
        /// AccessCode entry at index 1, beside the bad-code entry at AccessCode 0 in
        /// EventsInformation.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsKeypadAlarms(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
                {
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_KEYPAD_ALARM_BURGLARY,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 0),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.KEYPAD_ALARM,Detail="PANIC_BEGIN"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_KEYPAD_ALARM_FIRE,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm,10),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.KEYPAD_ALARM,Detail="FIRE_BEGIN"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_KEYPAD_ALARM_FIRE_END,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm,40),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.KEYPAD_ALARM,Detail="FIRE_END"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_KEYPAD_ALARM_HELP,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 20), SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.KEYPAD_ALARM,Detail="MEDICAL_BEGIN"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_KEYPAD_ALARM_SILENT,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeypadAlarm, 30), SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.KEYPAD_ALARM,Detail="SILENT_ALARM_BEGIN"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_ACCESS_CODE_DURESS,DeviceEvent = new MonitoringEventBase(MonitoringEventType.AccessCode, 1),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.ACCESS_CODE,Detail="DURES"}},
                };
        }

        /// <summary>
        /// Three power outputs, each a failure/restore pair sharing one index: KPOUT at 0, AUX1 at
        /// 1, AUX2 at 2. The numbered outputs reuse one Resource template and fill its {1}
        /// placeholder with Replace. If the template lacks the placeholder, the name comes back
        /// unchanged.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsAuxOutputs(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
                {
                       new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE_DP,DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 0),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_FAILURE,Detail="KPOUT"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE_DP,DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 0),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_RESTORE,Detail="KPOUT"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}","1"),DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 1), SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_FAILURE,Detail="AUX1"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}","1"), DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 1),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_RESTORE,Detail="AUX1"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_FAILURE.Replace("{1}","2"),DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutFailure, 2),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_FAILURE,Detail="AUX2"}},
                    new TalrolorMonitoringEventModel(){Name = Resource.MonitorEventEvent_POWER_OUT_RESTORE.Replace("{1}","2"),DeviceEvent = new MonitoringEventBase(MonitoringEventType.PowerOutRestore, 2),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.POWER_OUT_RESTORE,Detail="AUX2"}}
                };
        }

        /// <summary>
        /// Not virtual, unlike the other emergency lists, and none of its three entries sets a
        /// smart-home event. Indices run 0 to 2 under KeyswitchAlarm.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsKeyswitchAlarms(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
                {
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_KEYSWITCH_ALARM, DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeyswitchAlarm, 0) },
                    new TalrolorMonitoringEventModel() {  Name = Resource.MonitorEventEvent_KEYSWITCH_ALARM_SILENT, DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeyswitchAlarm, 1)},
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_KEYSWITCH_ALARM_HELP,DeviceEvent = new MonitoringEventBase(MonitoringEventType.KeyswitchAlarm, 2)},
                };
        }

        #region orderInter
        /// <summary>
        /// One entry per zone. Zones are numbered from 1 in both the device index and the Detail
        /// strings, so loop index i = 0 becomes index 1 and Detail "1". A zero or negative zone
        /// count gives an empty list.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsArm(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                // Arming a zone input is mapped to the smart-home side twice, as a zone
                // ALARM_BEGIN and as a panel INPUT_ARM, both with the same one-based Detail. In
                // the default unchecked context the cast to byte wraps, so a 256th zone would get
                // index 0.
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_ARM, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputArm, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeZoneEvent=new ZoneEvent(){ Name = ZoneEventType.ALARM_BEGIN, Detail = $"{i + 1}" }, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_ARM,Detail=$"{i+1}" } });
            }
            return events;               
        }

        /// <summary>
        /// Mirror of EventsInputsArm with the same one-based numbering. InputDisarm is the device
        /// type and ALARM_END the zone event.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsDisarm(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_DISARM, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputDisarm, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeZoneEvent=new ZoneEvent(){Name = ZoneEventType.ALARM_END, Detail = $"{i + 1}" }, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_DISARM,Detail=$"{i+1}"} });
            }
            return events;                
        }

        /// <summary>
        /// Lock entries carry only the panel smart-home event; unlike arm and disarm, no
        /// SmartHomeZoneEvent is set.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsLock(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_LOCK, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLock, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_LOCK,Detail=$"{i+1}" } });
            }
            return events;                
        }

        /// <summary>
        /// Pairs with EventsInputsLock. The device type is EndOfInputLock and the panel event
        /// INPUT_UNLOCK, again with no zone event.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsUnlock(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_UNLOCK, DeviceEvent =new MonitoringEventBase(MonitoringEventType.EndOfInputLock,(byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_UNLOCK,Detail=$"{i+1}" } });
            }
            return events;                
        }

        /// <summary>
        /// Per-zone tamper begin, mapped to both TAMPER_BEGIN and INPUT_TAMPER with a one-based
        /// Detail.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsTamperBegin(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_TAMPER, DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamper, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms,SmartHomeZoneEvent=new ZoneEvent(){Name=ZoneEventType.TAMPER_BEGIN,Detail=$"{i+1}"},SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_TAMPER,Detail=$"{i+1}"} });
            }
            return events;                
        }

        /// <summary>
        /// Per-zone tamper restore, using the same one-based index as the begin entry, so zone 3
        /// tamper and restore both use index 3.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsTamperRestore(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_TAMPER_RESTORE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamperRestore, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeZoneEvent=new ZoneEvent(){Name=ZoneEventType.TAMPER_END,Detail=$"{i+1}"}, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_TAMPER_RESTORE,Detail=$"{i+1}" } });
            }
            return events;                
        }

                /// <summary>
                /// Wired outputs take device indices 1 to WiredOutputs. Each entry sets only its
                /// name, its device event and the PGM_OUTPUTS_PANEL group.
                /// </summary>
                protected List<MonitoringEventModelBase> EventsWiredOutputsOn(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WiredOutputs; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_ON, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn, (byte)(i + 1)),MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL });
            }
            return events;
        }

        /// <summary>
        /// The default output-on list covers wired outputs only; a subclass can override it to
        /// combine the wired and wireless lists.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsOutputsOn(ITalrolorDevice device)
        {
            return EventsWiredOutputsOn(device);
        }

        /// <summary>
        /// The default output-off list covers wired outputs only, matching EventsOutputsOn.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsOutputsOff(ITalrolorDevice device)
        {
            return EventsWiredOutputsOff(device);
        }

        /// <summary>
        /// Wireless outputs are numbered after the wired ones in the device index: with 4 wired
        /// outputs, wireless i = 0 gets index 5. The Detail string restarts at 1 here (i + 1), so
        /// the same example gives Detail "1".
        /// </summary>
        protected List<MonitoringEventModelBase> EventsWirelessOutputsOn(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WirelessOutputs; i++)
            {
                // WiredOutputs + i + 1 is cast to byte, so the wired and wireless counts together
                // must stay within 255 to keep the indices distinct.
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_ON, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn, (byte)(device.Counts.WiredOutputs + i + 1)), MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.OUTPUT_ON,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Wired mirror of EventsWiredOutputsOn: indices 1 to WiredOutputs, with OUTPUT_OFF and a
        /// one-based Detail.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsWiredOutputsOff(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WiredOutputs; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_OFF, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOff, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL,SmartHomeTalrolorEvent= new TalrolorEvent(){Name=TalrolorEventType.OUTPUT_OFF,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Uses the same index offset as EventsWirelessOutputsOn, so with 4 wired outputs the first
        /// wireless entry gets index 5.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsWirelessOutputsOff(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WirelessOutputs; i++)
            {
                // Here Detail also includes the wired offset, so in the same example it is "5",
                // matching the device index.
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_OFF, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOff, (byte)(device.Counts.WiredOutputs + i + 1)), MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL, SmartHomeTalrolorEvent = new TalrolorEvent(){Name=TalrolorEventType.OUTPUT_OFF,Detail=$"{device.Counts.WiredOutputs+i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Output failure entries cover wired outputs only, with indices 1 to WiredOutputs, mapped
        /// to OUTPUT_TAMPER.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsOutputsFailure(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WiredOutputs; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_TAMPER, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputFailure, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.OUTPUT_TAMPER,Detail=$"{i+1}"}});
            }
            return events;
        }

        /// <summary>
        /// Output restore entries use the same wired-only one-based indices as
        /// EventsOutputsFailure, mapped to OUTPUT_TAMPER_RESTORE.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsOutputsRestore(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.WiredOutputs; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_OUTPUT_TAMPER_RESTORE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputRestore, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.PGM_OUTPUTS_PANEL,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.OUTPUT_TAMPER_RESTORE,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Two failure/restore pairs: POWER at index 0 and BATTERY at index 1. Each end event
        /// reuses its begin event's index under FailureEnd.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsControlPanelPower(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
                {
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER,DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure,0),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.FAILURE,Detail="POWER"}},
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__POWER,DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd,0),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.FAILURE_END,Detail="POWER"}},
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__BATTERY,DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure,1),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.FAILURE,Detail="BATTERY"}},
                    new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__BATTERY,DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd,1),SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.FAILURE_END,Detail="BATTERY"}}
                };
        }
        #endregion


        /// <summary>
        /// Per-zone service begin uses the TimeToService device type; the matching end in
        /// EventsInputsServiceRestore uses InputServiceEnd. Both use one-based indices and set zone
        /// and panel events.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsServiceBegin(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {

                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_SERVICE_BEGIN, DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimeToService, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_SERVICE_BEGIN,Detail=$"{i+1}" }, SmartHomeZoneEvent= new ZoneEvent(){Name=ZoneEventType.SERVICE_BEGIN, Detail=$"{i+1}" }});
            }
            return events;
        }

        /// <summary>
        /// End counterpart of EventsInputsServiceBegin. GetDetectorsStateEventsGroup places it in
        /// the INPUT_SERVICE_END subgroup.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsServiceRestore(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_SERVICE_END, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputServiceEnd, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_SERVICE_END,Detail=$"{i+1}"}, SmartHomeZoneEvent=new ZoneEvent(){Name=ZoneEventType.SERVICE_END, Detail=$"{i+1}"} });
            }
            return events;
        }


        /// <summary>
        /// Per-zone malfunction begin, using MalfunctionOfZone, zone MALFUNCTION_BEGIN and panel
        /// INPUT_MALFUNCTION_BEGIN.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsMalfunctionBegin(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_MALFUNCTION_BEGIN, DeviceEvent = new MonitoringEventBase(MonitoringEventType.MalfunctionOfZone, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, SmartHomeZoneEvent=new ZoneEvent(){Name=ZoneEventType.MALFUNCTION_BEGIN,Detail=$"{i+1}"}, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_MALFUNCTION_BEGIN,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// End counterpart using MalfunctionEndInZone, with one-based indices matching the begin
        /// entries.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsInputsMalfunctionEnd(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_MALFUNCTION_END, DeviceEvent = new MonitoringEventBase(MonitoringEventType.MalfunctionEndInZone, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms,SmartHomeZoneEvent=new ZoneEvent(){Name=ZoneEventType.MALFUNCTION_END,Detail=$"{i+1}"}, SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.INPUT_MALFUNCTION_END,Detail=$"{i+1}"} });
            }
            return events;
        }

        #region orderMemory
        /// <summary>
        /// A single group-level entry for detector power failure rather than one per zone. Its name
        /// passes through Functions.StripMarks, and its index is fixed at 8 whatever the zone
        /// count. It is marked IsGroupEvent and IsSmsNotificationEvent = false.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsDetectorsBatteryFailureMonitoring(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel() { Name = Functions.StripMarks(Resource.MonitorEventEvent_INPUT_POWER_FAILURE), DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerFailure, 8),IsSmsNotificationEvent = false, IsGroupEvent=true}
            };
        }

        /// <summary>
        /// SMS-side counterpart: one entry per zone with a one-based index, flagged
        /// IsMonitoringEvent = false. This is the reverse of the group-level entry, which is
        /// flagged IsSmsNotificationEvent = false. Virtual so a subclass can change it.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsDetectorsBatteryFailureSms(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_POWER_FAILURE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerFailure, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, IsMonitoringEvent = false});
            }
            return events;
        }

        /// <summary>
        /// Group-level power restore entry with the same shape as the failure one: stripped name,
        /// fixed index 8, IsGroupEvent set, SMS off.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsDetectorsBatteryRestoreMonitoring(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>()
            {
                new TalrolorMonitoringEventModel() { Name = Functions.StripMarks(Resource.MonitorEventEvent_INPUT_POWER_RESTORE), DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerRestore, 8), IsSmsNotificationEvent = false, IsGroupEvent = true}
            };
        }

        /// <summary>
        /// Per-zone SMS power restore entries, one-based and flagged IsMonitoringEvent = false.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsDetectorsBatteryRestoreSms(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_POWER_RESTORE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputPowerRestore, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, IsMonitoringEvent = false});
            }
            return events;
        }

        /// <summary>
        /// Group-level communication-lost entry: stripped name, fixed index 8 under InputLost,
        /// IsGroupEvent set, SMS off.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsDetectorsCommunicationLostMonitoring(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>() { new TalrolorMonitoringEventModel() { Name = Functions.StripMarks(Resource.MonitorEventEvent_INPUT_LOST), DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLost, 8), IsSmsNotificationEvent = false, IsGroupEvent = true } };
        }

        /// <summary>
        /// Group-level communication-restore entry, shaped like the lost entry under InputRestore.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsDetectorsCommunicationRestoreMonitoring(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>() { new TalrolorMonitoringEventModel() { Name = Functions.StripMarks(Resource.MonitorEventEvent_INPUT_RESTORE), DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputRestore, 8), IsSmsNotificationEvent = false, IsGroupEvent = true } };
        }

        /// <summary>
        /// Per-zone SMS communication-lost entries with index i + 1, flagged IsMonitoringEvent =
        /// false.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsDetectorsCommunicationLostSms(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_LOST, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLost, (byte)(i+1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms,IsMonitoringEvent = false });
            }
            return events;
        }

        /// <summary>
        /// Per-zone SMS communication-restore entries, mirroring
        /// EventsDetectorsCommunicationLostSms under InputRestore.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsDetectorsCommunicationRestoreSms(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Zones; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_INPUT_RESTORE, DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputRestore, (byte)(i + 1)), MonitoringGroupType = MonitoringGroupType.ZoneAlarms, IsMonitoringEvent = false});
            }
            return events;
        }
        #endregion 

        /// <summary>
        /// Partitions differ from zones: the device index is zero-based (i), while the Detail
        /// string is one-based (i + 1). With 2 partitions this gives indices 0 and 1 and Details
        /// "1" and "2". Full arm maps to PARTITION_ARM_AWAY.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsPartitionsFullArm(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_PARTITION_ARM_FULL,DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm,(byte)(i)), MonitoringGroupType = MonitoringGroupType.PartitionStates,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.PARTITION_ARM_AWAY,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Stay arm, with the same zero-based device index and one-based Detail, under
        /// PartitionArmStay and PARTITION_ARM_STAY.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsPartitionsArmStay(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_PARTITION_ARM_STAY,DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArmStay, (byte)i), MonitoringGroupType = MonitoringGroupType.PartitionStates,SmartHomeTalrolorEvent=new TalrolorEvent(){ Name=TalrolorEventType.PARTITION_ARM_STAY,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Sleep arm maps to PartitionArmNight and PARTITION_ARM_NIGHT, with the same zero-based
        /// index and one-based Detail.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsPartitionsArmSleep(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_PARTITION_ARM_NIGHT, DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArmNight, (byte)i), MonitoringGroupType = MonitoringGroupType.PartitionStates,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.PARTITION_ARM_NIGHT,Detail=$"{i+1}"} });
            }
            return events;
        }

        /// <summary>
        /// Disarm entries follow the same partition numbering as the three arm lists.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsPartitionsDisarming(ITalrolorDevice device)
        {
            var events = new List<MonitoringEventModelBase>() { };
            for (int i = 0; i < device.Counts.Partitions; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = Resource.MonitorEventEvent_PARTITION_DISARM,    DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionDisarm,    (byte)i), MonitoringGroupType = MonitoringGroupType.PartitionStates,SmartHomeTalrolorEvent=new TalrolorEvent(){Name=TalrolorEventType.PARTITION_DISARM,Detail=$"{i+1}" } });
            }
            return events;
        }

        /// <summary>
        /// Virtual hook that returns a new empty list by default.
        /// </summary>
        protected virtual List<MonitoringEventModelBase> EventsPeripheralsGroup(ITalrolorDevice device)
        {
            return new List<MonitoringEventModelBase>();
        }

        /// <summary>
        /// Builds peripheral entries for one event type in a fixed index order: wired keypads, then
        /// one controller entry, then one siren entry per wireless output. A single running byte
        /// counter supplies the index, so each kind's position depends on the kinds before it. All
        /// entries are flagged IsMonitoringEvent = false. When indexOnlyNotNullEvents is false, a
        /// missing keypad or controller name still reserves index slots; when true, later kinds
        /// shift down.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPheripherals(ITalrolorDevice device, MonitoringEventType eventType, string KeypadEventName, string ControllerEventName, string SirenEventName, bool indexOnlyNotNullEvents = false)
        {
            List<MonitoringEventModelBase> events = new List<MonitoringEventModelBase>() { };
            // Running device index shared by all three kinds, starting at 0.
            byte Index = 0;

            // A null keypad name skips keypad entries entirely.
            if (KeypadEventName != null)
            {
                for (int i = 0; i < device.Counts.WiredKeypads; i++)
                {
                    // Name is assigned before DeviceEvent in the initializer, so the label uses
                    // the counter before Index++ advances it. With 2 wired keypads the entries are
                    // K1 at index 0 and K2 at index 1. The K-number fills the {1} placeholder in
                    // the keypad template.
                    events.Add(new TalrolorMonitoringEventModel() { Name = KeypadEventName.Replace("{1}", $"K{Index+1}"), DeviceEvent = new MonitoringEventBase(eventType, Index++), IsMonitoringEvent = false });
                }
            }
            else if (!indexOnlyNotNullEvents)
            {
                // Skipped keypads reserve exactly three slots, not WiredKeypads slots, so with a
                // null keypad name the controller lands at index 3.
                Index = (byte)(Index + 3);
            }


            // The controller entry depends on there being wireless outputs, not on a separate
            // count. With WirelessOutputs = 0 it is left out even when a name is given.
            if (ControllerEventName != null && device.Counts.WirelessOutputs > 0)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = ControllerEventName, DeviceEvent = new MonitoringEventBase(eventType, Index++), IsMonitoringEvent = false });
            }

            else if (!indexOnlyNotNullEvents)
            {
                // Reserves the controller's single slot, so siren indices match the case where the
                // controller entry exists.
                Index++;
            }

            // SirenEventName is used as-is, without the {1} replacement applied to keypads, so
            // every siren entry shares one name. Example: 2 keypads and 2 wireless outputs give
            // keypads at 0 and 1, the controller at 2, and sirens at 3 and 4.
            for (int i = 0; i < device.Counts.WirelessOutputs; i++)
            {
                events.Add(new TalrolorMonitoringEventModel() { Name = SirenEventName, DeviceEvent = new MonitoringEventBase(eventType, Index++), IsMonitoringEvent = false });
            }

            return events;
        }

        /// <summary>
        /// Peripheral communication lost under KeypadCommunicationLost. Passing false keeps the
        /// slot-reserving index layout.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPheripheralCommunicationLost(ITalrolorDevice device)
        {
            return EventsPheripherals(device, MonitoringEventType.KeypadCommunicationLost, Resource.MonitorEventEvent_PERIPHERAL_LOST, Resource.MonitorEventEvent_CONTROLLER_LOST, Resource.MonitorEventEvent_SIREN_LOST, false);
        }

        /// <summary>
        /// Peripheral communication restore under KeypadCommunicationRestore, with the same index
        /// layout as the lost list, so matching devices share indices.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPheripheralCommunicationRestore(ITalrolorDevice device)
        {
            return EventsPheripherals(device, MonitoringEventType.KeypadCommunicationRestore, Resource.MonitorEventEvent_PERIPHERAL_RETURN, Resource.MonitorEventEvent_CONTROLLER_RETURN, Resource.MonitorEventEvent_SIREN_RETURN, false);
        }

        /// <summary>
        /// Peripheral tamper begin under KeypadTamper, using the keypad, controller and siren
        /// tamper templates.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPeripheralTamperBegin(ITalrolorDevice device)
        {
            return EventsPheripherals(device, MonitoringEventType.KeypadTamper, Resource.MonitorEventEvent_PERIPHERAL_TAMPER, Resource.MonitorEventEvent_CONTROLLER_TAMPER, Resource.MonitorEventEvent_SIREN_TAMPER, false);
        }

        /// <summary>
        /// Peripheral tamper restore under KeypadTamperRestore, indexed like
        /// EventsPeripheralTamperBegin.
        /// </summary>
        protected List<MonitoringEventModelBase> EventsPeripheralTamperRestore(ITalrolorDevice device)
        {
            return EventsPheripherals(device, MonitoringEventType.KeypadTamperRestore, Resource.MonitorEventEvent_PERIPHERAL_TAMPER_RESTORE, Resource.MonitorEventEvent_CONTROLLER_TAMPER_RESTORE, Resource.MonitorEventEvent_SIREN_TAMPER_RESTORE, false);
        }


    }
}
