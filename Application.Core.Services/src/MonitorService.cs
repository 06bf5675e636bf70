/*
 * Runs a blocking polling loop that reads raw bytes from a serial port adapter, feeds them into a
 * monitor state and drains the decoded events. Each event goes to a caller callback and is turned
 * into log events through the log service. Nothing is forwarded until a description event arrives;
 * that event resolves the device type, loads its event list and installs a new device state before
 * later events are handled. Kept log events live in a bounded, locked buffer, which the query
 * methods read as snapshots while the loop may still be adding to it. StopListening ends the loop
 * by clearing the flag it checks and closing the port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Interfaces;
using Application.Core.Services.LogService;
using Application.Core.Services.MonitorState;
using Application.Core.Utils;
using Device = Application.Core.Domain.Device;

namespace Application.Core.Services
{
    using System;
    using NLog;
    public class MonitorService : IMonitorService
    {
        #region fields

        private readonly IInformationSerialPortAdapter _serialPort;
        private readonly IMonitorState _monitorState;
        private readonly ILogService _logService;
        private readonly IDeviceService _deviceService;
        private readonly Logger _logger;

        /// <summary>
        /// Set by InitDeviceInfo on the first description event of a session and cleared by
        /// StartListening; until it is set, consumed events are dropped.
        /// </summary>
        private bool _descEventReceived;
        private DeviceType _currentDeviceType;
        /// <summary>
        /// Holds events in arrival order, bounded to Constants.LogEventsLimit entries; every read
        /// and write goes through _loggedEventsLock.
        /// </summary>
        private List<LogEvent> _loggedEvents;
        /// <summary>
        /// Loop condition for StartListening; cleared by StopListening, or after a single pass when
        /// onlyOnePortRead is set.
        /// </summary>
        private bool _isAnybodyListening;
        private readonly object _loggedEventsLock = new object();

        #endregion

        #region Constructor
        public MonitorService(IInformationSerialPortAdapter serialPort, IMonitorState monitorState, IFileService fileService, ILogService logService, IDeviceService deviceService)
        {
            _serialPort = serialPort;
            _monitorState = monitorState;
            _logService = logService;
            _deviceService = deviceService;

            _logger = LogManager.GetCurrentClassLogger();
            _loggedEvents = new List<LogEvent>();
        }

        #endregion
        #region Re-Implementations

        /// <summary>
        /// Reads and writes pass straight through to the monitor state that is fed the port bytes.
        /// </summary>
        public string DecryptionCode
        {
            get => _monitorState.DecryptionCode;
            set => _monitorState.DecryptionCode = value;
        }

        /// <summary>
        /// Blocks the calling thread until the flag is cleared; with onlyOnePortRead it makes
        /// exactly one read-and-drain pass and then returns.
        /// </summary>
        public void StartListening(System.Action<MonitorEventBase> onEventAction, System.Action<LogEvent> onLogAction, System.Action onGetData, bool onlyOnePortRead = false)
        {
            _isAnybodyListening = true;
            // Resetting the gate makes each new session wait for a fresh description event before
            // forwarding anything.
            _descEventReceived = false;

            _serialPort.OpenPort();
            _logService.Reset();

            while (_isAnybodyListening)
            {
                Thread.Sleep(50);

                var dataBytes = _serialPort.Read();

                if (dataBytes != null && dataBytes.Length > 0)
                {
                    // onGetData only signals that bytes arrived and receives no data; it must be
                    // non-null because it is invoked directly, unlike the other two callbacks.
                    onGetData();
                }

                // Feed runs on every pass, including when the read returned null or no bytes, and
                // the drain loop below runs regardless.
                _monitorState.Feed(dataBytes, true);

                MonitorEventBase monitorEvent;

                // Drains every event the state can produce from the data fed so far; a null from
                // Consume ends the drain.
                do
                {
                    monitorEvent = _monitorState.Consume();

                    if (!_descEventReceived)
                    {
                        // The description event sets the gate before the forwarding check below,
                        // so that event is itself passed to onEventAction and logged.
                        if (monitorEvent is DescMonitorEvent desc)
                        {
                            InitDeviceInfo(desc);
                        }
                    }

                    // Pauses 50 ms per consumed item, including the final null, so a pass that
                    // yields three events waits 50 + 4 × 50 = 250 ms in total.
                    Thread.Sleep(50);
                    if (monitorEvent != null && _descEventReceived)
                    {
                        onEventAction?.Invoke(monitorEvent);

                        var logEvents = MonitorEventToLogEvent(monitorEvent);
                        if (logEvents != null)
                        {
                            foreach (var logEvent in logEvents)
                            {
                                // Events flagged neither for display nor for saving are discarded;
                                // SaveToFile-only events are buffered but never sent to
                                // onLogAction.
                                if (logEvent.ShowOnLog || logEvent.SaveToFile)
                                {
                                    lock (_loggedEventsLock)
                                    {
                                        // Evicts the oldest entry first to stay at the limit: with
                                        // a limit of 3 and entries A, B, C stored, adding D
                                        // removes A and leaves B, C, D.
                                        if (_loggedEvents.Count >= Constants.LogEventsLimit)
                                        {
                                            _loggedEvents.RemoveAt(0);
                                        }

                                        _loggedEvents.Add(logEvent);
                                    }

                                    if (logEvent.ShowOnLog)
                                    {
                                        onLogAction?.Invoke(logEvent);
                                    }
                                }
                            }
                        }
                    }
                } while (monitorEvent != null);

                if (onlyOnePortRead)
                {
                    _isAnybodyListening = false;
                }
            }
        }

        /// <summary>
        /// Clearing the flag lets the loop exit after its current pass, but the port is closed
        /// immediately rather than after the loop exits.
        /// </summary>
        public void StopListening()
        {
            _isAnybodyListening = false;
            _serialPort.Close();
        }

        /// <summary>
        /// Any exception from the log service is logged and turned into an empty sequence, so one
        /// event that cannot be mapped does not end the listening loop.
        /// </summary>
        private IEnumerable<LogEvent> MonitorEventToLogEvent(MonitorEventBase monitorEvent)
        {
            try
            {
                return _logService.GetEventName(monitorEvent, EventsDirection.Unknown);
            }
            catch (Exception e)
            {
                _logger.Error($"Error during parse event {e}");
                return Enumerable.Empty<LogEvent>();
            }
        }

        /// <summary>
        /// Resolves the device type from the description's product id, version and software
        /// modules, then installs a newly created device state into the monitor state.
        /// </summary>
        private void InitDeviceInfo(DescMonitorEvent description)
        {
            _descEventReceived = true;
            _currentDeviceType = _deviceService.GetDeviceTypeUsingBasicInfo(description.ProductId, description.ProductVersion, description.SoftModules, 0u);

            // A failure to load the event list is logged and skipped, and the device state is
            // still created and installed.
            try
            {
                _logService.LoadEventsListForDevice(_currentDeviceType);
            }
            catch (Exception e)
            {
                _logger.Error("Cannot load events: " + e.Message);
            }

            var deviceState = _deviceService.CreateNewDevice(_currentDeviceType);

            _monitorState.UpdateDeviceInfo(deviceState);
        }

        #endregion

        #region Checking Loggs

        /// <summary>
        /// Copies the displayed events into a new list under the lock, so the query methods below
        /// filter and page a snapshot that later additions cannot change.
        /// </summary>
        private IEnumerable<LogEvent> _loggedEventsOnLog
        {
            get
            {
                lock (_loggedEventsLock)
                {
                    return _loggedEvents.Where(e => e.ShowOnLog).ToList();
                }
            }
        }

        public int GetLogEventsCount()
        {
            // Counts only ShowOnLog entries, so the result can be smaller than what
            // GetAllMonitorEvents returns, since that also includes SaveToFile-only entries.
            return _loggedEventsOnLog.Count();
        }

        public IEnumerable<LogEvent> GetAllMonitorEvents()
        {
            lock (_loggedEventsLock)
            {
                return _loggedEvents.ToList();
            }
        }

        /// <summary>
        /// Pages the displayed events: index 10 with count 5 returns the 11th to 15th, and an index
        /// past the end gives an empty sequence.
        /// </summary>
        public IEnumerable<LogEvent> GetLogEvents(int index, int count)
        {
            return _loggedEventsOnLog.Skip(index).Take(count);
        }

        public IEnumerable<LogEvent> GetLogEvents(Func<LogEvent, bool> filterFunction)
        {
            return _loggedEventsOnLog.Where(filterFunction);
        }

        /// <summary>
        /// Filters before paging, so index and count refer to positions among matching events only.
        /// </summary>
        public IEnumerable<LogEvent> GetLogEvents(Func<LogEvent, bool> filterFunction, int index, int count)
        {
            return _loggedEventsOnLog.Where(filterFunction).Skip(index).Take(count);
        }

        public void ClearLogEvents()
        {
            lock (_loggedEventsLock)
            {
                _loggedEvents.Clear();
            }
        }

        /// <summary>
        /// Builds a new list on each call from a fixed set of fourteen event classes, keeping those
        /// whose sample event is shown on the log; every entry starts unselected and shares the
        /// given callback.
        /// </summary>
        public ICollection<MonitorFilteringEventType> GetMonitorFilteringEventTypes(Action filteringChanged)
        {
            List<MonitorFilteringEventType> monitorFilteringEventTypes = new List<MonitorFilteringEventType>();

            foreach (var eventClass in new List<MonitorEventClass> {
                MonitorEventClass.SystemBell,
                MonitorEventClass.DisarmedFire,
                MonitorEventClass.DisarmedAmbulance,
                MonitorEventClass.DisarmedPanic,
                MonitorEventClass.PartitionTroublePresent,
                MonitorEventClass.GeneralTroubleRestoral,
                MonitorEventClass.Telephone,
                MonitorEventClass.AcTrouble,
                MonitorEventClass.GsmTrouble,
                MonitorEventClass.LowBattery,
                MonitorEventClass.SensorTrouble,
                MonitorEventClass.BPlusTrouble,
                MonitorEventClass.BMinusTrouble,
                MonitorEventClass.Tamper
            })
            {
                MonitorEventBase monitorEvent = LogEvent.GetMonitorEventFromClass(eventClass);
                if (monitorEvent.ShowOnLog)
                {
                    monitorFilteringEventTypes.Add(new MonitorFilteringEventType()
                    {
                        EventClass = eventClass,
                        ImageResourceName = monitorEvent.ImageResourceName,
                        IsSelected = false,
                        FilteringChanged = filteringChanged,
                        ImageColor = monitorEvent.ImageColor
                    });
                }
            }

            return monitorFilteringEventTypes;
        }

        #endregion

        #region Demo.Data

        private void AddDemoData()
        {
        }

        #endregion
    }
}
