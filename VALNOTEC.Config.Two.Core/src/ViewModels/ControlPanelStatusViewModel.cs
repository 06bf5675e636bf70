/*
 * Shows the live state of a monitored device. Monitor events arrive from the messenger on the main
 * thread and update the serial number, hardware and firmware versions, device type, AC and battery
 * voltage, signal, telephone line and server status. A 500 ms timer, started by
 * StartListeningMessage and stopped by StopListeningMessage, moves the displayed device clock
 * forward between events and counts the seconds since the last event. Description and multi-status
 * events resynchronise the clock when it has drifted by more than a second. Other events do so
 * only when the support flags allow it. Setting the type or serial number publishes
 * ReceivedDeviceBasicInfoMessage.
 */
using Application.Core.Domain.Device;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Messages;
using System;
using System.Text;
using VALNOTEC.Config.Two.Core.Models;
using System.Timers;
using Application.Core.Utils;
using Application.Core.Services;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.Converters;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class ControlPanelStatusViewModel : BaseViewModel
    {
        private readonly IColorService _colorService;
        /// <summary>
        /// Support is taken from a blank device of the new type before the value is stored, so
        /// Support matches Type. IsDeviceDetected is then raised and basic info is published on
        /// every set, even when the value is unchanged.
        /// </summary>
        public DeviceType Type
        {
            get => _type;
            set
            {
                if (value != _type)
                {
                    // Support is replaced only when the type really differs. Setting the same type
                    // again keeps any Support assigned later from a detected device.
                    var device = DeviceFactory.GetBlankDevice(value, false);
                    _support = device.Properties.Support;
                }
                SetProperty(ref _type, value);
                RaisePropertyChanged(() => IsDeviceDetected);
                NotifyAboutDeviceBasicInfo();
            }
        }

        /// <summary>
        /// Publishes basic info on every set. Update sets this before Type, so a description event
        /// publishes once with the old type and again with the new one.
        /// </summary>
        public uint SerialNumber
        {
            get => _serialNumber;
            set
            {
                SetProperty(ref _serialNumber, value);
                NotifyAboutDeviceBasicInfo();
            }
        }

        public string Firmware
        {
            get => _firmware;
            set => SetProperty(ref _firmware, value);
        }

        public string Hardware
        {
            get => _hardware;
            set => SetProperty(ref _hardware, value);
        }

        public MonitorThreeStateValue AC
        {
            get => _ac;
            set => SetProperty(ref _ac, value);
        }

        public MonitorThreeStateValue Battery
        {
            get => _battery;
            set => SetProperty(ref _battery, value);
        }

        public MonitorThreeStateValue Signal
        {
            get => _signal;
            set => SetProperty(ref _signal, value);
        }

        public MonitorDeviceColoredText PSTN
        {
            get => _pstn;
            set => SetProperty(ref _pstn, value);
        }

        /// <summary>
        /// Date and Time are computed from this value, so they are raised here to keep bound text
        /// in step with the clock.
        /// </summary>
        public DateTime DateTime
        {
            get => _dateTime;
            set
            {
                SetProperty(ref _dateTime, value);
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => Time);
            }
        }

        /// <summary>
        /// Gives a four-digit year, month and day. Time uses a 24-hour clock.
        /// </summary>
        public string Date => DateTime.ToString("yyyy-MM-dd");

        public string Time => DateTime.ToString("HH:mm:ss");

        public ServerStatusType ServerStatus
        {
            get => _serverStatus;
            set => SetProperty(ref _serverStatus, value);
        }

        public int MessageSecondsDifference
        {
            get => _messageSecondsDifference;
            set
            {
                SetProperty(ref _messageSecondsDifference, value);
                RaisePropertyChanged(() => MessageSecondsDifferenceText);
            }
        }

        /// <summary>
        /// The seconds count sits between two resource strings, so the wording comes from
        /// localisation.
        /// </summary>
        public string MessageSecondsDifferenceText => $"{Application.Core.Resources.Resource.TimeSinceLastTransmission} {MessageSecondsDifference} {Application.Core.Resources.Resource.UnitSecond}";

        public bool MessageDifferenceVisibility
        {
            get => _messageDifferenceVisibility;
            set => SetProperty(ref _messageDifferenceVisibility, value);
        }

        /// <summary>
        /// False only for DeviceType.None. It is computed, so the Type setter raises it.
        /// </summary>
        public bool IsDeviceDetected => Type != DeviceType.None;

        public DeviceSupportedProperties Support
        {
            get { return _support; }
            set { SetProperty(ref _support, value); }
        }

        private DeviceType _type;
        private uint _serialNumber;
        private string _firmware;
        private string _hardware;
        private MonitorThreeStateValue _ac;
        private MonitorThreeStateValue _battery;
        private MonitorThreeStateValue _signal;
        private MonitorDeviceColoredText _pstn;
        private DateTime _dateTime;
        private ServerStatusType _serverStatus;
        private int _messageSecondsDifference;
        private bool _messageDifferenceVisibility;
        private DeviceSupportedProperties _support;

        /// <summary>
        /// Set to 500 in the constructor. It is both the timer period and the clock step, so the
        /// local clock keeps pace with real time between events.
        /// </summary>
        private readonly int IntervalInMiliseconds;

        private readonly IDeviceService _deviceService;
        private readonly IFirmwareService _firmwareService;

        /// <summary>
        /// Wall-clock time of the last received event, or of the start of listening.
        /// MessageSecondsDifference is measured from it.
        /// </summary>
        private DateTime _lastMessageTime;
        private Timer _timer;

        /// <summary>
        /// Update is subscribed on the main thread because it changes bound properties. With strong
        /// references the handlers stay alive while the tokens are held.
        /// </summary>
        public ControlPanelStatusViewModel(
            IDeviceService deviceService,
            IFirmwareService firmwareService,
            IColorService colorService)
        {
            IntervalInMiliseconds = 500;

            _deviceService = deviceService;
            _firmwareService = firmwareService;
            _colorService = colorService;

            _support = null;
            ServerStatus = ServerStatusType.Disconnected;

            // This must run before the subscriptions, because Update uses Signal, AC, Battery and
            // PSTN, and StartListening uses _timer.
            InitializeControls();

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ReceivedMonitorEventMessage>(Update, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<StartListeningMessage>(StartListening, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<StopListeningMessage>(StopListening, MvxReference.Strong));
        }

        private void InitializeControls()
        {
            _timer = new Timer(IntervalInMiliseconds);
            _timer.Elapsed += UpdateTime;

            // Signal thresholds are in percent, because Update scales the raw signal to 0–100.
            // Battery and AC thresholds are in volts.
            Signal = Mvx.IoCProvider.IoCConstruct<MonitorThreeStateValueSignal>();
            Signal.LowValue = 30;
            Signal.MediumValue = 60;
            Signal.HighValue = 100;

            Battery = Mvx.IoCProvider.IoCConstruct<MonitorThreeStateValue>();
            Battery.LowValue = 10;
            Battery.MediumValue = 11;
            Battery.HighValue = 15;
            Battery.ValueInfo = "V";

            AC = Mvx.IoCProvider.IoCConstruct<MonitorThreeStateValue>();
            AC.LowValue = 14;
            AC.MediumValue = 16;
            AC.HighValue = 22;
            AC.ValueInfo = "V";

            PSTN = Mvx.IoCProvider.IoCConstruct<MonitorDeviceColoredText>();
            PSTN.Text = Application.Core.Resources.Resource.UnknownState;
        }

        /// <summary>
        /// Runs on the timer's thread-pool thread. Each tick adds 500 ms to the clock. The cast
        /// truncates, so 4.7 s shows as 4, and the notice appears once 4 whole seconds have passed
        /// without an event.
        /// </summary>
        private void UpdateTime(object source, ElapsedEventArgs e)
        {
            DateTime = DateTime.AddMilliseconds(IntervalInMiliseconds);
            MessageSecondsDifference = (int)(System.DateTime.Now - _lastMessageTime).TotalSeconds;
            MessageDifferenceVisibility = MessageSecondsDifference >= 4;
        }

        private void Update(ReceivedMonitorEventMessage message)
        {
            MonitorEventBase monitorEvent = message.MonitorEvent;
            _lastMessageTime = DateTime.Now;

            // Floating-point scaling from a 0–32 range to percent: raw 16 gives 50, raw 31 gives
            // 96.875.
            Signal.Value = (monitorEvent.Signal * 100d) / 32d;

            // This local shadows the UpdateTime method. It is true only when Support is set and
            // NotUsingAllEventsForTimeUpdate is false. A null Support compares as null and yields
            // false, so until support is known only description and multi-status events
            // resynchronise the clock.
            bool UpdateTime = Support?.NotUsingAllEventsForTimeUpdate == false;

            if (monitorEvent is DescMonitorEvent)
            {
                DescMonitorEvent descMonitorEvent = (DescMonitorEvent)monitorEvent;
                // Failures are logged, but properties assigned before the failure keep their new
                // values, and the clock resync still runs.
                try
                {
                    SerialNumber = descMonitorEvent.SerialNumber;
                    Hardware = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(descMonitorEvent.HardwareVersion));
                    Firmware = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(descMonitorEvent.FirmwareVersion));
                    // Going through the Type property first gives blank-device support. When a
                    // device is detected, that support is then replaced by the support of the real
                    // device.
                    Type = _deviceService.GetDeviceTypeUsingBasicInfo(descMonitorEvent.ProductId, descMonitorEvent.ProductVersion, descMonitorEvent.SoftModules, 0u);

                    if (IsDeviceDetected)
                    {
                        IDevice device = _deviceService.GetDeviceUsingBasicInfo(descMonitorEvent.ProductId, descMonitorEvent.ProductVersion, descMonitorEvent.SoftModules, 0u);

                        Support = device.Properties.Support;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error($"Error reading monitor description: {ex}");
                }
                UpdateTime = true;
            }

            if (monitorEvent is MultiStatusMonitorEvent)
            {
                var msMonitorEvent = (MultiStatusMonitorEvent)monitorEvent;
                // Packages are matched by type in this order. Packages of any other type are
                // ignored.
                foreach (var package in msMonitorEvent.Packages)
                {
                    if (package is ServerConnectionMultiStatusPackage serverConnectionMultiStatusPackage)
                    {
                        ServerStatus = serverConnectionMultiStatusPackage.ConnectionStatus;
                    }
                    else if (package is ACVoltageMultiStatusPackage acMultiStatusPackage)
                    {
                        AC.Value = acMultiStatusPackage.Value;
                    }
                    else if (package is BatteryVoltageMultiStatusPackage batteryMultiStatusPackage)
                    {
                        Battery.Value = batteryMultiStatusPackage.Value;
                    }
                    else if (package is MobileTechMultiStatusPackage mobileTechMultiStatusPackage)
                    {
                        // Shows the enum value's description text next to the signal value.
                        Signal.ValueInfo = new EnumDescriptionToStringConverter().Convert(mobileTechMultiStatusPackage.Value, typeof(string), null, null) as string;
                    }
                    else if (package is FailuresMultiStatusPackage failuresMultiStatusPackage)
                    {
                        // Telephone line
                        var telephoneLineMask = 4;
                        // Bit value 4 of Failures is the telephone-line flag. Failures = 5 (binary
                        // 101) gives 5 & 4 = 4, so the line is shown red and disconnected.
                        // Failures = 3 gives 0, shown green. The colour key is the enum name
                        // followed by its member name.
                        if ((failuresMultiStatusPackage.Failures & telephoneLineMask) == 0)
                        {
                            PSTN.Text = Application.Core.Resources.Resource.Connection;
                            PSTN.Foreground = _colorService.GetColor($"{nameof(MonitorTextColor)}{MonitorTextColor.Green}");
                        }
                        else
                        {
                            PSTN.Text = Application.Core.Resources.Resource.NoConnection;
                            PSTN.Foreground = _colorService.GetColor($"{nameof(MonitorTextColor)}{MonitorTextColor.Red}");
                        }
                    }
                }
                UpdateTime = true;
            }

            if (UpdateTime)
            {
                // The clock is replaced only when it is more than 1000 ms off in either direction.
                // An 800 ms drift is left alone, while +1500 ms or −1500 ms takes the event's
                // time.
                var difference = monitorEvent.DateTime.Subtract(DateTime);
                if (Math.Abs(difference.TotalMilliseconds) > 1000)
                {
                    DateTime = monitorEvent.DateTime;
                }
            }
        }

        /// <summary>
        /// Starts only if the timer is not already running. Resetting _lastMessageTime first makes
        /// the counter start at zero rather than count from an older event.
        /// </summary>
        private void StartListening(StartListeningMessage message)
        {
            if (!_timer.Enabled)
            {
                _lastMessageTime = DateTime.Now;
                _timer.Start();
            }
        }

        /// <summary>
        /// Hides the time-since-last-transmission notice, so a stopped session shows no stale
        /// count.
        /// </summary>
        private void StopListening(StopListeningMessage message)
        {
            _timer.Stop();
            MessageDifferenceVisibility = false;
        }

        private void NotifyAboutDeviceBasicInfo()
        {
            // The serial number is sent as text, together with the current type.
            _messenger.Publish(new ReceivedDeviceBasicInfoMessage(this, Type, SerialNumber.ToString()));
        }
    }
}
