/*
 * Builds, for one transmitter device, a fixed catalogue of monitoring events, sorted into named
 * groups. GetEvents is the only entry point. It first checks that the device is a transmitter. It
 * then calls one group method per category and chains their results into a single
 * EventsGroupsBuilder. Each group method builds its own small builder with one group, filled
 * either by a flat event list or by sub-groups. Per-item lists size themselves from the device's
 * Counts, while the fixed lists are literal. Each event is identified by a MonitoringEventType
 * plus a small number, and matching begin/end entries reuse the same number.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
	/// <summary>
	/// Group text comes from overridable properties, and several event lists are virtual, so a
	/// derived factory for another device type can change wording or content without touching the
	/// group layout.
	/// </summary>
	public class EPX400EventsFactory : IEventsFactory
	{
		/// <summary>
		/// Each description property defaults to a shared Resource string. An override changes only
		/// the description shown for that group; the group name itself is still read from Resource
		/// inside the group method.
		/// </summary>
		protected virtual string InputsOnOffGroupDescription => Resource.InputsGroupDescription;

		/// <summary>
		/// Unlike the other groups, the outputs group also takes its name from an overridable
		/// property, so a derived factory can rename that group.
		/// </summary>
		protected virtual string OutputsEventsGroupName => Resource.OutputsEventsGroup;

		protected virtual string OutputsEventsGroupDescription => Resource.OutputsTransmitterEventsGroupDescription;

		protected virtual string TransmitterPowerEventsGroupDescription => Resource.TransmitterPowerEventsGroupDescription;

		protected virtual string PartitionEventsGroupDescription => Resource.PartitionEventsGroupDescription;

		protected virtual string PhoneLineEventsGroupDescription => Resource.PhoneLineEventsGroupDescription;

		protected virtual string TransmitterStatesEventsGroupDescription => Resource.TransmitterStatesGroupDescription;

		protected virtual string CommunicationWithMonitoringCenterEventsGroupDescription => Resource.CommunicationWithMonitoringCenterEventsGroupDescription;

		protected virtual string InformationEventsGroupDescription => Resource.TransmitterInformationEventsGroupDescription;

		/// <summary>
		/// Identifies which DeviceType this factory serves through IEventsFactory. It is virtual so
		/// that a derived factory reporting another type can reuse the same catalogue.
		/// </summary>
		public virtual DeviceType Type => DeviceType.EPX400;

		/// <summary>
		/// Returns the full grouped catalogue for a device, or null when the device does not
		/// implement ITransmitterDevice. Callers therefore have to handle a null result for
		/// non-transmitter devices instead of expecting an empty model.
		/// </summary>
		public MonitoringEventGroupsModel GetEvents(IDevice device)
		{
			// A failed 'as' cast yields null, so a null device and a non-transmitter device both
			// take the null-return path below.
			var transmitterDevice = device as ITransmitterDevice;
			if (transmitterDevice == null)
				return null;

			// Group builders are chained in this sequence: inputs, outputs, power, partitions,
			// phone line, states, centre communication, information. Each helper returns its
			// groups already built, and AddGroups merges them here before the final Build.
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
		/// Phone-line group. Both this method and its event list are private, so a derived factory
		/// cannot replace them.
		/// </summary>
		private ICollection<MonitoringEventGroupModel> GetPhoneLineEventsGroup(ITransmitterDevice transmitterDevice)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.PhoneLine, PhoneLineEventsGroupDescription)
					.AddEvents(EventsPhoneLine(transmitterDevice))
				.Build();
		}

		/// <summary>
		/// The failure pair shares item number 2, so begin and end refer to the same item. The
		/// timers use numbers 1 and 2 under TimerTimeout/TimerUpdate; these numbers are separate
		/// from the Failure numbering because the type is part of the key.
		/// </summary>
		private List<MonitoringEventModelBase> EventsPhoneLine(ITransmitterDevice transmitterDevice)
		{
			return new List<MonitoringEventModelBase>
			{
				new TransmitterMonitoringEventModel
				{
					// FailureEnd appears before Failure in this list, and that sequence is kept in
					// the list passed to AddEvents.
					Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__PHONE_LINE,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd, 2)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__PHONE_LINE,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure, 2)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerTimeout, 1)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerUpdate, 1)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK_IDLE,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerTimeout, 2)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK_IDLE,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerUpdate, 2)
				}
			};
		}

		/// <summary>
		/// Protected but not virtual: the group name and layout are fixed here, while the events
		/// come from the overridable EventsCommunicationWithMonitoringCenter.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetCommunicationWithMonitoringCenterEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.CommunicationWithMonitoringCenterEventsGroup, CommunicationWithMonitoringCenterEventsGroupDescription)
					.AddEvents(EventsCommunicationWithMonitoringCenter(device))
				.Build();
		}

		/// <summary>
		/// Flat list of notification, state, lock, timer and bearer events, most marked
		/// IsStatusEvent = false. Notification numbers are not contiguous (1, 15, 4, 16, 17, 6, 7,
		/// 26), so a new entry must use the number the device sends, not the next free index.
		/// </summary>
		protected virtual List<MonitoringEventModelBase> EventsCommunicationWithMonitoringCenter(ITransmitterDevice device)
		{
			return new List<MonitoringEventModelBase>
			{
				new TransmitterMonitoringEventModel
				{
					// Entries whose names come from StateGeneral watchdog resources are still
					// keyed as Notification events (6, 7, 26). Renaming one resource does not
					// change which device event it matches.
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
					Name = Resource.MonitorEventState__StateGeneral__ETH_WATCHDOG,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.Notification, 26),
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
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.FacilityLock, 0),
					IsStatusEvent = false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_FACILITY_UNLOCK__Locks__SMSLIMIT,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.FacilityUnlock, 0),
					IsStatusEvent = false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__RS232_TEST,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerTimeout, 0)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__RS232_TEST,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.TimerUpdate, 0)
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_STATE_BEGIN__States__IN_DATA_CALL,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateBegin, 2),
					IsStatusEvent = false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_STATE_END__States__IN_DATA_CALL,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.StateEnd, 2),
					IsStatusEvent = false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__GSM,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.BearerLost, 0),
					IsStatusEvent = false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__GSM,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 0),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__GPRS,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 1),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__GPRS,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 1),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__SERVER,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 2),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__SERVER,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 2),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__SMS,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 3),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__SMS,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 3),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__ETHERNET,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 6),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__ETHERNET,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 6),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__2G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 7),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__2G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 7),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__3G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 8),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__3G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 8),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_BEARER_LOST__Bearers__4G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerLost, 9),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name= Resource.MonitorEventEvent_BEARER_RESTORE__Bearers__4G,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.BearerRestore, 9),
					IsStatusEvent= false
				}
			};
		}

		/// <summary>
		/// Information group, built in the same way as the communication group: fixed name and
		/// layout, with the list supplied by a virtual method.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetInformationEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.InformationEventsGroup, InformationEventsGroupDescription)
					.AddEvents(EventsInformation(device))
				.Build();
		}

		/// <summary>
		/// Two notifications, numbered 0 and 5. They must stay distinct from the Notification
		/// numbers used in EventsCommunicationWithMonitoringCenter, because both lists key on the
		/// same event type.
		/// </summary>
		protected virtual List<MonitoringEventModelBase> EventsInformation(ITransmitterDevice device)
		{
			return new List<MonitoringEventModelBase>
			{
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__STARTUP,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.Notification, 0),
					IsStatusEvent= false
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_NOTIFICATION__Notifications__CLIP,
					DeviceEvent= new MonitoringEventBase(MonitoringEventType.Notification, 5),
					IsStatusEvent= false
				}
			};
		}

		/// <summary>
		/// Inputs group with one sub-group per event kind. Each sub-group is headed by a Resource
		/// label with a null description and holds one event per zone.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetInputsEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.Inputs, InputsOnOffGroupDescription)
					.AddSubGroup(Resource.MonitorEventEvent_INPUT_ON, null, EventsInputsArm(device))
					.AddSubGroup(Resource.MonitorEventEvent_INPUT_OFF, null, EventsInputsDisarm(device))
					.AddSubGroup(Resource.MonitorEventEvent_INPUT_LOCK, null, EventsInputsLock(device))
					.AddSubGroup(Resource.MonitorEventEvent_INPUT_UNLOCK, null, EventsInputsUnlock(device))
					.AddSubGroup(Resource.MonitorEventEvent_WIRED_INPUT_TAMPER, null, EventsInputsTamperBegin(device))
					.AddSubGroup(Resource.MonitorEventEvent_WIRED_INPUT_TAMPER_END, null, EventsInputsTamperRestore(device))
				.Build();
		}

		/// <summary>
		/// Produces one InputArm event per zone. The sub-group's size therefore follows
		/// device.Counts.Zones, and a device reporting 0 zones gives an empty list.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsArm(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			// Zone numbers are 1-based: the loop index i is shifted by one. For example, Zones = 3
			// yields InputArm 1, 2 and 3. The sum is narrowed to a byte, as the event constructor
			// receives it.
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				// IsSkipInitialStateEvent is set only on arm/disarm inputs, partition arm/disarm
				// and power events. The lock and tamper lists set IsStatusEvent = false instead.
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_ON,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputArm, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsSkipInitialStateEvent = true
				};

				list.Add(transmitterEvent);
			}

			return list;
		}

		/// <summary>
		/// Mirror of EventsInputsArm using InputDisarm. It uses the same 1-based zone numbering, so
		/// arm and disarm entries for one zone carry the same number.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsDisarm(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_OFF,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputDisarm, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsSkipInitialStateEvent = true
				};

				list.Add(transmitterEvent);
			}

			return list;
		}

		/// <summary>
		/// One InputLock event per zone, 1-based, like the arm list. It has its unlock counterpart
		/// in EventsInputsUnlock with matching numbers.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsLock(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_LOCK,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.InputLock, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsStatusEvent = false
				};

				list.Add(transmitterEvent);
			}

			return list;
		}

		/// <summary>
		/// The unlock entry is keyed as EndOfInputLock. The display name and the event type differ
		/// in wording, but both refer to the same zone number as the matching lock entry.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsUnlock(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_UNLOCK,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.EndOfInputLock, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsStatusEvent = false
				};

				list.Add(transmitterEvent);
			}

			return list;
		}

		/// <summary>
		/// ZoneTamper per zone, 1-based. The sub-group header in GetInputsEventsGroup uses a
		/// different Resource label from the per-event Name set here.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsTamperBegin(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_TAMPER,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamper, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsStatusEvent = false
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// ZoneTamperRestore per zone, with the same numbering as EventsInputsTamperBegin so that
		/// begin and restore pair up by zone.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsInputsTamperRestore(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Zones; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_INPUT_TAMPER_RESTORE,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.ZoneTamperRestore, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Input,
					IsStatusEvent = false
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// Outputs group: name and description both come from overridable properties, with on and
		/// off sub-groups sized by the wired-output count.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetOutputsEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(OutputsEventsGroupName, OutputsEventsGroupDescription)
					.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_ON, null, EventsOutputsOn(device))
					.AddSubGroup(Resource.MonitorEventEvent_OUTPUT_OFF, null, EventsOutputsOff(device))
				.Build();
		}

		/// <summary>
		/// One OutputOn event per wired output, 1-based. For example, WiredOutputs = 2 gives
		/// numbers 1 and 2. Every entry has IsOutputControlEvent = false.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsOutputsOn(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.WiredOutputs; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_OUTPUT_ON,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOn, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Output,
					IsOutputControlEvent = false
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// Mirror of EventsOutputsOn using OutputOff, with identical numbering so on/off entries
		/// for one output match.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsOutputsOff(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.WiredOutputs; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_OUTPUT_OFF,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.OutputOff, (byte)(i + 1)),
					MonitoringGroupType = MonitoringGroupType.Output,
					IsOutputControlEvent = false
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// Partition group, with arm and disarm sub-groups sized by device.Counts.Partitions.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetPartitionEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.PartitionEventsGroup, PartitionEventsGroupDescription)
					.AddSubGroup(Resource.MonitorEventEvent_PARTITION_ARM, null, EventsPartitionsFullArm(device))
					.AddSubGroup(Resource.MonitorEventEvent_PARTITION_DISARM, null, EventsPartitionsDisarming(device))
				.Build();
		}

		/// <summary>
		/// Partitions are numbered from 0, unlike zones and outputs. For example, Partitions = 2
		/// yields PartitionArm 0 and 1, and the loop index is passed straight through as a byte.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsPartitionsFullArm(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			// The index is not shifted here. Adding +1 would desynchronise these entries from
			// EventsPartitionsDisarming and from any partition-0 event.
			for (int i = 0; i < device.Counts.Partitions; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_PARTITION_ARM,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionArm, (byte)i),
					MonitoringGroupType = MonitoringGroupType.Partition,
					IsSkipInitialStateEvent = true
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// Disarm counterpart with the same 0-based numbering as EventsPartitionsFullArm, so
		/// arm/disarm for one partition share a number.
		/// </summary>
		protected List<MonitoringEventModelBase> EventsPartitionsDisarming(ITransmitterDevice device)
		{
			var list = new List<MonitoringEventModelBase>();
			for (int i = 0; i < device.Counts.Partitions; i++)
			{
				TransmitterMonitoringEventModel transmitterEvent = new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_PARTITION_DISARM,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.PartitionDisarm, (byte)i),
					MonitoringGroupType = MonitoringGroupType.Partition,
					IsSkipInitialStateEvent = true
				};

				list.Add(transmitterEvent);
			}
			return list;
		}

		/// <summary>
		/// Power group: two fixed failure pairs, independent of any device counts.
		/// </summary>
		protected List<MonitoringEventGroupModel> GetControlPanelPowerEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.TransmitterPowerEventsGroup, TransmitterPowerEventsGroupDescription)
					.AddEvents(EventsControlPanelPower(device))
				.Build();
		}

		/// <summary>
		/// Item 0 and item 1 each have a Failure/FailureEnd pair. These numbers share the Failure
		/// key space with the phone-line pair at 2, so the three items must stay distinct.
		/// </summary>
		private List<MonitoringEventModelBase> EventsControlPanelPower(ITransmitterDevice device)
		{
			return new List<MonitoringEventModelBase>
			{
				new TransmitterMonitoringEventModel
				{
					// All four power entries set IsSkipInitialStateEvent, like the arm/disarm
					// lists, instead of the IsStatusEvent flag used by most fixed lists.
					Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure, 0),
					IsSkipInitialStateEvent = true
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__POWER,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd, 0),
					IsSkipInitialStateEvent = true
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_FAILURE_BEGIN__FailItems__BATTERY,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.Failure, 1),
					IsSkipInitialStateEvent = true
				},
				new TransmitterMonitoringEventModel
				{
					Name = Resource.MonitorEventEvent_FAILURE_END__FailItems__BATTERY,
					DeviceEvent = new MonitoringEventBase(MonitoringEventType.FailureEnd, 1),
					IsSkipInitialStateEvent = true
				}
			};
		}

		/// <summary>
		/// Private group method wrapping the virtual EventsControlPanelState. A derived factory can
		/// change the events but not the group name or description source.
		/// </summary>
		private List<MonitoringEventGroupModel> GetControlPanelStatesEventsGroup(ITransmitterDevice device)
		{
			return new EventsGroupsBuilder()
				.AddGroup(Resource.TransmitterStatesEventsGroup, TransmitterStatesEventsGroupDescription)
					.AddEvents(EventsControlPanelState(device))
				.Build();
		}

		/// <summary>
		/// A StateBegin/StateEnd pair numbered 9. This shares the States numbering with the jamming
		/// (8) and data-call (2) pairs in the communication list, so new state entries must avoid
		/// those numbers.
		/// </summary>
		protected virtual List<MonitoringEventModelBase> EventsControlPanelState(ITransmitterDevice device)
		{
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
