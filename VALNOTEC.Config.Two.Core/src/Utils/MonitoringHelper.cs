/*
 * Turns monitoring events into display text by classifying each event type as input, wireless
 * input, output, partition, wireless siren or peripheral. The event's VirtualNumber, mapped per
 * class onto a device object's Id or number, then resolves the name that replaces "{1}" in the
 * event's name. The constructor captures the device's inputs, outputs, partitions and, when
 * available, its wireless outputs. Both public methods look up objects in those captured
 * sequences, and the device's Counts and Support flags decide the index ranges. Event types
 * missing from the classification keep their number as the name and are always displayed.
 */
using Application.Core.DataContext;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.Utils
{
    public class MonitoringHelper
    {
        private enum MonitoringEventClass
        {
            Input,
            WirelessInput,
            Output,
            Partition,
            WirelessSiren,
            Peripheral
        }

        /// <summary>
        /// Event types that are not listed here skip every lookup:
        /// GetIsMonitoringEventInputInactive returns false for them, and
        /// GetMonitoringEventControlName keeps the numeric name with display true.
        /// </summary>
        private static Dictionary<MonitoringEventType, MonitoringEventClass> MonitoringEventClassification = new Dictionary<MonitoringEventType, MonitoringEventClass>
        {
            // Inputs
            { MonitoringEventType.InputInactive, MonitoringEventClass.Input },
            { MonitoringEventType.InputActive, MonitoringEventClass.Input },
            { MonitoringEventType.MalfunctionOfZone, MonitoringEventClass.Input },
            { MonitoringEventType.MalfunctionEndInZone, MonitoringEventClass.Input },
            { MonitoringEventType.ZoneTamper, MonitoringEventClass.Input },
            { MonitoringEventType.ZoneTamperRestore, MonitoringEventClass.Input },
            { MonitoringEventType.WirelessDeviceTamper, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.WirelessDeviceTamperRestore, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.InputLost, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.InputRestore, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.InputPowerFailure, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.InputPowerRestore, MonitoringEventClass.WirelessInput },
            { MonitoringEventType.KeypadPowerFailure, MonitoringEventClass.Input },
            { MonitoringEventType.KeypadPowerRestore, MonitoringEventClass.Input },
            { MonitoringEventType.LowVoltageControlUnitWired, MonitoringEventClass.Input },
            { MonitoringEventType.LowVoltageControlUnitWiredRestore, MonitoringEventClass.Input },
            // Outputs
            { MonitoringEventType.OutputOff, MonitoringEventClass.Output },
            { MonitoringEventType.OutputOn, MonitoringEventClass.Output },
            { MonitoringEventType.OutputFailure, MonitoringEventClass.Output },
            { MonitoringEventType.OutputRestore, MonitoringEventClass.Output },
            // Partitions
            { MonitoringEventType.PartitionArm, MonitoringEventClass.Partition },
            { MonitoringEventType.PartitionActivatedWithAlarm, MonitoringEventClass.Partition },
            { MonitoringEventType.PartitionActivatedWithAlarmMemory, MonitoringEventClass.Partition },
            { MonitoringEventType.PartitionReinitialization, MonitoringEventClass.Partition },
            { MonitoringEventType.PartitionReinitializationWithAlarm, MonitoringEventClass.Partition },
            // Sirens
            { MonitoringEventType.WirelessSirenProblem, MonitoringEventClass.WirelessSiren },
            { MonitoringEventType.WirelessSirenProblemRestore, MonitoringEventClass.WirelessSiren },
            // Peripheral
            { MonitoringEventType.TransponderPathBreak, MonitoringEventClass.Peripheral },
            { MonitoringEventType.TransponderPathBreakRestoration, MonitoringEventClass.Peripheral },
            { MonitoringEventType.ModulePathBreak, MonitoringEventClass.Peripheral },
            { MonitoringEventType.ModulePathBreakRestoration, MonitoringEventClass.Peripheral },
            { MonitoringEventType.KeypadCommunicationLost, MonitoringEventClass.Peripheral },
            { MonitoringEventType.KeypadCommunicationRestore, MonitoringEventClass.Peripheral }
        };

        private IEnumerable<IInput> _deviceInputs;
        private IEnumerable<IOutput> _deviceOutputs;
        private IEnumerable<TalrolorWirelessOutputObservable> _deviceOutputsWireless;
        private IEnumerable<IPartition> _devicePartitions;
        private IObservableDevice _device;

        /// <summary>
        /// Inputs are wired then wireless; wireless outputs exist only for TALROLOR devices and stay
        /// null otherwise.
        /// </summary>
        public MonitoringHelper(IObservableDevice device)
        {
            _device = device;
            // Concat is deferred, so each lookup enumerates the two captured sequences again
            // instead of a copied list.
            _deviceInputs = device.WiredInputs.Concat(device.WirelessInputs);
            _deviceOutputs = device.WiredOutputs;
            _devicePartitions = device.Partitions;
            if (device is ITalrolorObservableDevice talrolor)
            {
                _deviceOutputsWireless = talrolor.WirelessOutputs.OfType<TalrolorWirelessOutputObservable>();
            }
        }

        /// <summary>
        /// Only events of the wired-input class are checked. VirtualNumber is one-based and input
        /// Ids are zero-based, so number 3 looks up Id 2. The result is IsLocked for the two wired
        /// observable input types and false for anything else or when no input is found.
        /// </summary>
        public bool GetIsMonitoringEventInputInactive(MonitoringEventModelBase monitoringEvent)
        {
            byte eventIndex = monitoringEvent.VirtualNumber;
            var eventType = monitoringEvent.DeviceEvent.EventType;

            if (MonitoringEventClassification.ContainsKey(eventType) && MonitoringEventClassification[eventType] == MonitoringEventClass.Input)
            {
                int inputIndex = eventIndex - 1;
                // SingleOrDefault throws if more than one input has the same Id.
                var input = _deviceInputs?.SingleOrDefault(e => e.Id == inputIndex);

                if (input != null)
                {
                    if (input is WiredInputTransmitterObservable transmitterInput)
                    {
                        return transmitterInput.IsLocked;
                    }
                    else if (input is TalrolorWiredInputObservable talrolorInput)
                    {
                        return talrolorInput.IsLocked;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the event name with "{1}" replaced by the resolved object name, or by the event
        /// number when nothing resolves. display is false only when no object was found and
        /// showIfNotExisting is false. Group events force showIfNotExisting, so they are always
        /// displayed.
        /// </summary>
        public string GetMonitoringEventControlName(MonitoringEventModelBase monitoringEvent, bool showIfNotExisting, out bool display)
        {
            byte eventIndex = monitoringEvent.VirtualNumber;
            string name = $"{eventIndex}";
            display = true;
            bool exists = true;

            if (monitoringEvent.IsGroupEvent)
            {
                showIfNotExisting = true;
            }

            var eventType = monitoringEvent.DeviceEvent.EventType;

            if (MonitoringEventClassification.ContainsKey(eventType))
            {
                var eventClass = MonitoringEventClassification[eventType];

                // For a classified event, the name counts as found only if its class branch below
                // resolves it.
                exists = false;

                switch (eventClass)
                {
                    case MonitoringEventClass.Input:
                    case MonitoringEventClass.WirelessInput:
                        int inputIndex = eventIndex - 1;
                        var input = _deviceInputs?.SingleOrDefault(e => e.Id == inputIndex);

                        if (input != null)
                        {
                                // A wireless-input event that matches a wired input is not
                                // accepted, so it keeps the numeric name and counts as missing.
                                if (input is IWirelessInput || eventClass == MonitoringEventClass.Input)
                                {
                                    name = input.ToString();
                                    exists = true;
                                }
                                break;
                        }
                        else if(inputIndex >= _device.Counts.WiredInputs + _device.Counts.WirelessInputs)
                            {
                                name = (inputIndex + 1).ToString();
                                exists = true;
                                break;
                            }
                            else if(_device.Support.WirelessSirenWithZones)
                            {
                                // Here the zero-based index is matched against the wireless device
                                // number rather than the output Id. A null list leaves the name
                                // unresolved.
                                var wirelessOutput = _deviceOutputsWireless?.SingleOrDefault(e => e.WirelessDevice.Number == inputIndex);

                                if (wirelessOutput != null)
                                {
                                    name = wirelessOutput.DisplayName;
                                    exists = true;
                                }
                                break;
                            }
                        break;

                    case MonitoringEventClass.Output:
                        // Numbers 1 to WiredOutputs map to wired output Ids 0 and up. Larger
                        // numbers continue into the wireless outputs: with 4 wired outputs, number
                        // 6 gives wireless index 2, which is Id 1.
                        if (eventIndex > 0 && eventIndex <= _device.Counts.WiredOutputs)
                        {
                            int wiredOutputIndex = eventIndex - 1;

                            var output = _deviceOutputs.SingleOrDefault(e => e.Id == wiredOutputIndex);

                            if (output != null)
                            {
                                name = output.ToString();
                                exists = true;
                            }
                        }
                        else
                        {
                            // Number 0 also lands here and gives a non-positive index, so it stays
                            // unresolved.
                            int wirelessOutputIndex = eventIndex - _device.Counts.WiredOutputs;

                            if (wirelessOutputIndex > 0 && wirelessOutputIndex <= _device.Counts.WirelessOutputs)
                            {
                                int index = wirelessOutputIndex - 1;

                                // On a non-TALROLOR device the wireless output list is null and this
                                // call throws.
                                var wireless = _deviceOutputsWireless.SingleOrDefault(e => e.Id == index);

                                if (wireless != null)
                                {
                                    name = wireless.DisplayNameWithNumber;
                                    exists = true;
                                }
                            }
                        }
                        break;

                    case MonitoringEventClass.Partition:
                        // Partition Ids are matched against VirtualNumber directly, with no
                        // one-based shift as inputs and outputs have.
                        var partition = _devicePartitions.SingleOrDefault(e => e.Id == eventIndex);

                        if (partition != null)
                        {
                            name = partition.DisplayNameFull;
                            exists = true;
                        }
                        break;

                    case MonitoringEventClass.WirelessSiren:
                        // Unlike wireless outputs in the output class, the siren number is used
                        // zero-based: number 0 looks up Id 0, and numbers must stay below
                        // WirelessOutputs.
                        if (eventIndex >= 0 && eventIndex < _device.Counts.WirelessOutputs) 
                        {
                            var index = (byte)eventIndex;
                            var wireless = _deviceOutputsWireless.SingleOrDefault(e => e.Id == index);

                            if (wireless != null)
                            {
                                name = wireless.DisplayNameWithNumber;
                                exists = true;
                            }
                        }
                        break;

                    case MonitoringEventClass.Peripheral:
                        // Numbers up to WiredKeypads are wired keypads and keep their number as
                        // the name, marked as found. Above that, the zero-based remainder indexes
                        // wireless outputs: with 2 wired keypads, number 5 looks up Id 2.
                        int keypadIndex = eventIndex - _device.Counts.WiredKeypads - 1;

                        if (keypadIndex >= 0)
                        {
                            var se = _deviceOutputsWireless?.SingleOrDefault(e => e.Id == keypadIndex);

                            if (se != null)
                            {
                                name = se.DisplayName;
                                exists = true;
                            }
                        }
                        else
                        {
                            exists = true;
                        }
                        break;
                }
            }

            display = exists ? true : showIfNotExisting;
            // Every occurrence of "{1}" is replaced. If the name has no placeholder, it comes back
            // unchanged.
            return monitoringEvent.Name.Replace("{1}", name);
        }
    }
}
