/*
 * Fills a blank transmitter device from a raw configuration by reading typed parameters out of the
 * memory map service. The constructor takes the device to fill. AddConfig stores the config on it
 * and then runs five private steps that add monitoring events, partitions, wired inputs, wired
 * outputs and communication channels. Build hands back that same device instance. Each step reads
 * its own parameters, loops over a count taken from the device or over the event list, and writes
 * into the device's collections, so the only state shared between steps is the device itself.
 */
using Application.Core.Domain.ConnectionChannel;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.DtaParams;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Domain.Outputs;
using Application.Core.Factories;
using Application.Core.Utils;
using NLog;
using System.Linq;

namespace Application.Core.Services.DeviceBuilder
{
    public class TransmitterDeviceBuilder
    {
        protected Logger _logger;

        private ITransmitterDevice _device;
        private readonly IMemoryMapService _memoryMapService;

        /// <summary>
        /// The builder fills the passed device in place rather than copying it, so the caller's
        /// blankDevice reference and the result of Build are the same object.
        /// </summary>
        public TransmitterDeviceBuilder(IMemoryMapService memoryMapService, ITransmitterDevice blankDevice)
        {
            _memoryMapService = memoryMapService;
            _device = blankDevice;
        }

        public IDevice Build()
        {
            return _device;
        }
        
        /// <summary>
        /// Config is assigned first, and SetSelectedChannels relies on _device.Properties.Support
        /// already being present. Every step except AddMonitoringEvents appends to device lists, so
        /// calling AddConfig twice on one builder duplicates partitions, inputs, outputs and
        /// channels, while monitoring events are replaced.
        /// </summary>
        public TransmitterDeviceBuilder AddConfig(Config config)
        {
            _device.Config = config;

            AddMonitoringEvents(config);
            AddPartitions(config);
            AddWiredInput(config);
            AddWiredOutput(config);
            // Channels are added last and only for transports the device reports as supported.
            SetSelectedChannels(config, _device.Properties.Support);
            return this;
        }

        /// <summary>
        /// Each of the three transports follows the same rule. When the device supports channel
        /// priorities, the priority comes from the memory map and a priority of 0 hides the
        /// channel. Otherwise a fixed priority (1, 2 or 4) is used and the channel is shown only
        /// when its primary destination is filled in. For example, without priority support, a
        /// cellular address with an empty port adds no cellular channel.
        /// </summary>
        private void SetSelectedChannels(Config config, DeviceSupportedProperties support)
        {
            byte defaultCellularNetworkPriority = 1;
            byte defaultSmsModePriority = 2;
            byte defaultEthernetPriority = 4;

            if (support.CellularNetwork)
            {
                var primaryServerAddress = _memoryMapService.GetParam<TransmitterCellularNetworkPrimaryServerAddress>(config).Value;
                var primaryServerPort = _memoryMapService.GetParam<TransmitterCellularNetworkPrimaryServerPortNumber>(config).Value;
                byte priority;
                bool isVisable;
                if (support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TransmitterCellularNetworkPriority>(config).Value;
                    // A stored priority of 0 hides the channel even when server details are
                    // present.
                    isVisable = priority > 0;
                }
                else
                {
                    priority = defaultCellularNetworkPriority;
                    // Both address and port must be non-empty; the port value is handled as a
                    // string here.
                    isVisable = !string.IsNullOrEmpty(primaryServerAddress) && !string.IsNullOrEmpty(primaryServerPort);
                }

                if (isVisable)
                {
                    // The backup server is marked active only when its address is non-empty, but
                    // its port is still read and stored either way.
                    var backupServerAddress = _memoryMapService.GetParam<TransmitterGprsServerBackupAddress>(config).Value;
                    _device.ChannelTypes.Add(new CellularNetworkChannel()
                    {
                        Priority = priority,
                        PrimaryServer = new ServerBaseInfo()
                        {
                            IsActive = true,
                            Address = primaryServerAddress,
                            Port = primaryServerPort
                        },
                        BackupServer = new ServerBaseInfo()
                        {
                            IsActive = !string.IsNullOrEmpty(backupServerAddress),
                            Address = backupServerAddress,
                            Port = _memoryMapService.GetParam<TransmitterGprsServerBackupPortNumber>(config).Value
                        }
                    });
                }
            }

            // SMS uses phone numbers instead of address/port pairs, and its backup entry has no
            // active flag.
            if (support.SmsMode)
            {
                var primaryServerPhoneNumber = _memoryMapService.GetParam<TransmitterPrimaryServerPhoneNumber>(config).Value;
                byte priority;
                bool isVisable;
                if (support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TransmitterSmsPriority>(config).Value;
                    isVisable = priority > 0;
                }
                else
                {
                    priority = defaultSmsModePriority;
                    // Without priority support, the SMS channel is visible only when the primary
                    // phone number is non-empty; the backup number is not checked.
                    isVisable = !string.IsNullOrEmpty(primaryServerPhoneNumber);
                }
                if (isVisable)
                {
                    _device.ChannelTypes.Add(new SmsModeChannel()
                    {
                        Priority = priority,
                        PrimaryServer = new SmsModeServerBaseInfo()
                        {
                            PhoneNumber = primaryServerPhoneNumber
                        },
                        BackupServer = new SmsModeServerBaseInfo()
                        {
                            PhoneNumber = _memoryMapService.GetParam<TransmitterBackupServerPhoneNumber>(config).Value
                        }
                    });
                }
            }

            // Same rule as the cellular block, using the Ethernet parameters and a default
            // priority of 4.
            if (support.Ethernet)
            {
                var primaryServerAddress = _memoryMapService.GetParam<TransmitterEthernetPrimaryServerAddress>(config).Value;
                var primaryServerPort = _memoryMapService.GetParam<TransmitterEthernetPrimaryServerPortNumber>(config).Value;
                byte priority;
                bool isVisable;
                if (support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TransmitterEthernetPriority>(config).Value;
                    isVisable = priority > 0;
                }
                else
                {
                    priority = defaultEthernetPriority;
                    isVisable = !string.IsNullOrEmpty(primaryServerAddress) && !string.IsNullOrEmpty(primaryServerPort);
                }

                if (isVisable)
                {
                    // As with cellular, the backup Ethernet server is active only when its address
                    // is non-empty.
                    var backupServerAddress = _memoryMapService.GetParam<TransmitterEthernetBackupServerAddress>(config).Value;
                    _device.ChannelTypes.Add(new EthernetChannel()
                    {
                        Priority = priority,
                        PrimaryServer = new ServerBaseInfo()
                        {
                            IsActive = true,
                            Address = primaryServerAddress,
                            Port = primaryServerPort
                        },
                        BackupServer = new ServerBaseInfo()
                        {
                            IsActive = !string.IsNullOrEmpty(backupServerAddress),
                            Address = backupServerAddress,
                            Port = _memoryMapService.GetParam<TransmitterEthernetBackupServerPortNumber>(config).Value
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Joins six DTA parameters into one TransmitterMonitoringEvents object. Phone numbers and
        /// messages are copied as lists. Events are matched by position, so entry i of the event
        /// list pairs with entry i of the monitoring, status and notification arrays. The result
        /// replaces any previous MonitoringEvents on the device.
        /// </summary>
        private void AddMonitoringEvents(Config config)
        {
            var eventsParams = _memoryMapService.GetDtaParam<TransmitterEventList>(config);
            var eventsMessagesparams = _memoryMapService.GetDtaParam<TransmitterEventMessages>(config);
            var eventsStatusParams = _memoryMapService.GetDtaParam<TransmitterEventStatus>(config);
            var eventsNotificationsParams = _memoryMapService.GetDtaParam<TransmitterEventSmsNotificationsDtaParam>(config);
            var eventsMonitoringParams = _memoryMapService.GetDtaParam<TransmitterEventMonitoring>(config);
            var eventsPhoneNumberParams = _memoryMapService.GetDtaParam<TransmitterEventPhoneNumbers>(config);

            var monitoringEvents = new TransmitterMonitoringEvents();

            // Clearing first makes the phone number list hold exactly the numbers from the memory
            // map, whatever the new object started with.
            monitoringEvents.PhoneNumbers.Clear();
            foreach (var data in eventsPhoneNumberParams.Messages)
            {
                monitoringEvents.PhoneNumbers.Add(data);
            }

            foreach (var data in eventsMessagesparams.Messages)
            {
                monitoringEvents.Messages.Add(data);
            }

            // The event list's count drives the loop, so each parallel array must have at least
            // that many entries or the index lookups below throw.
            for (int i = 0; i < eventsParams.Events.Count; i++)
            {
                var events = eventsParams.Events.ElementAt(i);
                // Holds the per-event transport flags (Ethernet, SMS, cellular, skip initial
                // state) for event i.
                var x = eventsMonitoringParams.MonitoringEvents[i];
                var monitoringEvent = new TransmitterMonitoringEvent()
                {
                    EventType = events.EventType,
                    Number = events.EventNumber,
                    StatusMessageIndex = eventsStatusParams.MessageNumbers[i],
                    IsEthernetMonitoring = x.IsEthernet,
                    IsSmsMonitoring = x.IsSms,
                    IsCellularNetworkMonitoring = x.IsCellularNetwork,
                    IsSkipInitialStateInMonitoring = x.IsSkipInitialState,
                    SmsNotifications = eventsNotificationsParams.Notifications[i].Notifications
                };

                monitoringEvents.Events.Add(monitoringEvent);
            }

            _device.MonitoringEvents = monitoringEvents;
        }

        /// <summary>
        /// Creates one partition per _device.Counts.Partitions. All four parameter arrays are
        /// indexed from 0 here, unlike the input parameters, which start at slot 1.
        /// </summary>
        private void AddPartitions(Config config)
        {
            var options = _memoryMapService.GetDtaParam<TransmitterPartitionOptions>(config);
            var logics = _memoryMapService.GetDtaParam<TransmitterPartitionsLogicParam>(config);
            var exitTimes = _memoryMapService.GetDtaParam<TransmitterPartitionArmingDelayExit>(config);
            var entryTimes = _memoryMapService.GetDtaParam<TransmitterPartitionArmingDelayEntry>(config);

            for (short i = 0; i < _device.Counts.Partitions; i++)
            {
                var partition = PartitionFactory.GetTransmitterPartition(i);
                // The stored delay values go through TenMilisecondsToSeconds and are cast to short
                // before being kept as entry and exit times.
                partition.TimeForExit = (short)exitTimes.Values[i].TenMilisecondsToSeconds();
                partition.TimeForEntry = (short)entryTimes.Values[i].TenMilisecondsToSeconds();
                partition.ArmingInputNumber = logics.Partitions[i].ArmingInputNumber;

                _device.Partitions.Add(partition);
            }
        }

        /// <summary>
        /// Creates one wired input per _device.Counts.WiredInputs. Every per-input parameter is
        /// read at i + 1, so input 0 uses slot 1 and slot 0 is never read for inputs.
        /// </summary>
        private void AddWiredInput(Config config)
        {
            var polarityPerInput = _memoryMapService.GetParam<TransmitterNOInput>(config);
            var eolPerInput = _memoryMapService.GetParam<TransmitterEOLInput>(config);
            var deolPerInput = _memoryMapService.GetParam<TransmitterDEOLInput>(config);
            var respondTypePerInput = _memoryMapService.GetParam<TransmitterInputDelayed>(config);
            var lockPerInput = _memoryMapService.GetParam<TransmitterInputLock>(config);
            var partitionToInputs = _memoryMapService.GetDtaParam<TransmitterPartitionInputs>(config);

            var responseParams = _memoryMapService.GetDtaParam<TransmitterInputsSensitivity>(config);
            var interlockingPeriodParams = _memoryMapService.GetDtaParam<TransmitterWiredInputInterlockingPeriod>(config);
            var interlockingViolationParams = _memoryMapService.GetDtaParam<TransmitterWiredInputInterlockingViolations>(config);
            for (short i = 0; i < _device.Counts.WiredInputs; i++)
            {
                var input = InputFactory.GetTransmitterWiredInput(i);
                // For example, input index 2 takes its sensitivity, violation count and
                // interlocking period from Values[3].
                input.Sensitivity = responseParams.Values[i + 1];
                input.InterlockingViolations = (byte)interlockingViolationParams.Values[i + 1];
                // Interlocking is derived rather than stored. A violation count of 0 turns it off,
                // and any other count, for example 3, turns it on.
                input.IsInterlocking = input.InterlockingViolations != 0;
                input.InterlockingDuration = interlockingPeriodParams.Values[i + 1];

                for (short j = 0; j < _device.Counts.Partitions; j++)
                {
                    // Builds a map from every partition index j to whether input number i + 1 is
                    // assigned to it, so each input gets one entry per partition.
                    var inputAssignedToThisPartition = partitionToInputs.GetInputAssignedToPartitiont(j, i + 1);
                    input.Partitions.Add(j, inputAssignedToThisPartition);
                }

                // The mode comes from the NO, EOL and DEOL bits of this input. NO set: EOL and
                // DEOL give RNOOEOLRDEOL, EOL alone gives RNOOEOLRNDEOL, and no EOL gives
                // RNCOOEOLRDEOL whatever DEOL is. NO clear: EOL and DEOL give RNCOOEOLRNDEOL, EOL
                // alone gives RNCOO, and no EOL gives RNOO.
                input.Mode = polarityPerInput.Get(i + 1) ? (eolPerInput.Get(i + 1) ? (deolPerInput.Get(i + 1) ? InputMode.RNOOEOLRDEOL : InputMode.RNOOEOLRNDEOL) : InputMode.RNCOOEOLRDEOL) : (eolPerInput.Get(i + 1) ? (deolPerInput.Get(i + 1) ? InputMode.RNCOOEOLRNDEOL : InputMode.RNCOO) : InputMode.RNOO);
                input.IsLocked = lockPerInput.Get(i + 1);
                // A set delay bit makes the input Delayed; a clear bit makes it Instant.
                input.ResponseType = respondTypePerInput.Get(i + 1) ? InputResponseType.Delayed : InputResponseType.Instant;

                _device.WiredInputs.Add(input);
            }
        }

        /// <summary>
        /// Creates one wired output per _device.Counts.WiredOutputs, indexed from 0. The watchdog
        /// options parameter is fetched three times at indexes 2, 1 and 0. The phone number tables
        /// are matched by OutputId, and input-driven states come from two bitmask tables.
        /// </summary>
        private void AddWiredOutput(Config config)
        {
            var reactionTimeParams = _memoryMapService.GetDtaParam<TransmitterOutputsReactionTime>(config);
            var watchdogOptionsPerCellular = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 2);
            var watchdogOptionsPerMobileData = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 1);
            var watchdogOptionsPerMobileNetwork = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 0);

            var outputXPhoneParams = _memoryMapService.GetDtaParam<TransmitterWiredInputActivePhoneNumbers>(config);
            var outputXActivationPhoneParams = _memoryMapService.GetDtaParam<TransmitterWiredInputActivationPhoneNumbers>(config);
            var outputStatesPerInputParams = _memoryMapService.GetDtaParam<TransmitterActiveOutputByInputAndNetworkAvailable>(config);
            var outputOffStatesPerInputParams = _memoryMapService.GetDtaParam<TransmitterActivationOutputByInputAndNetworkNotAvailable>(config);

            for (ushort i = 0; i < _device.Counts.WiredOutputs; i++)
            {
                var output = OutputFactory.GetTransmitterWiredOutput(i);
                output.ReactionTime = reactionTimeParams.Values[i];
                output.ActivateWhenMobileDataWatchdog = watchdogOptionsPerMobileData.GetActivateOutput(i);
                output.ActivateWhenMobileNetworkWatchdog = watchdogOptionsPerMobileNetwork.GetActivateOutput(i);
                // The Ethernet watchdog flag is read from the watchdog options at index 2.
                output.ActivateWhenEthernetWatchdog = watchdogOptionsPerCellular.GetActivateOutput(i);
                // The immediate-activation flags come from the index 0 options (no GSM signal) and
                // the index 1 options (no server connection).
                output.ActivateWhenNoGsmSignal = watchdogOptionsPerMobileNetwork.GetImmediatelyActivateOutput(i);
                output.ActivateWhenNoConnectionToServer = watchdogOptionsPerMobileData.GetImmediatelyActivateOutput(i);
                int j;
                // The loop does not break, so when several entries carry this OutputId the last
                // one wins. The Count check skips entries that have no activation message at the
                // same position. If nothing matches, ActivatePhoneNumber keeps the value set by
                // the factory.
                for (j = 0; j < outputXPhoneParams.PhoneNumbers.Count; j++)
                {
                    if (outputXPhoneParams.PhoneNumbers[j].OutputId == i && outputXActivationPhoneParams.Messages.Count > j)
                    {
                        output.ActivatePhoneNumber = outputXActivationPhoneParams.Messages[j];
                    }
                }

                // Clearing keeps the list to exactly one state per wired input, in input order.
                output.ActiveOutputByInputStates.Clear();

                // The mask starts at 2, so bit 0 is skipped and input n uses bit n + 1. For
                // example, input 0 uses mask 2 and input 2 uses mask 8.
                int inputNumber = 0, val = 2;
                while (inputNumber < _device.Counts.WiredInputs)
                {
                    // The two bitmasks are combined into one state. Both bits set gives
                    // ActiveOutput, only the active bit gives ActiveOnOutput, only the activation
                    // bit gives ActiveOffOutput, and neither gives Unused.
                    var outputState = (outputStatesPerInputParams.Values[i] & val) != 0 ? ((outputOffStatesPerInputParams.Values[i] & val) != 0 ? ActiveOutputByInputStates.ActiveOutput : ActiveOutputByInputStates.ActiveOnOutput) : ((outputOffStatesPerInputParams.Values[i] & val) != 0 ? ActiveOutputByInputStates.ActiveOffOutput : ActiveOutputByInputStates.Unused);
                    output.ActiveOutputByInputStates.Add(outputState);
                    inputNumber++;
                    // Shifting moves the mask to the next input's bit.
                    val <<= 1;
                }

                _device.WiredOutputs.Add(output);
            }
        }
    }
}
