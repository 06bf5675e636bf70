/*
 * Monitor list entry for one zone. Assigning Package drives everything: the zone mode gives a
 * description and icon, extra sections are parsed, colored warning texts are built for wireless
 * zones, and the zone numbers are copied before every property is raised. GetStateFromPackages
 * then picks State from the armed, tampered and locked flags. The State and AdditionalStates
 * setters both recompute FullState, which becomes Tamper whenever the state or an extra warning
 * reports tampering. Colors come from IColorService, using keys made of a prefix plus the enum's
 * string form, and short extra-state codes collect in _deviceExtraStates.
 */
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Domain.Snap.Packets;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.WirelessDevices.Keypads;
using Application.Core.Domain.WirelessDevices.Sirens;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public partial class MonitorDeviceItem : MvxViewModel, IListItem
    {
        private readonly IColorService _colorService;
        /// <summary>
        /// The color service is assigned before AdditionalStates because that setter goes through
        /// UpdateFullState into FullState, which looks up a color. Both colors are reset to the
        /// default Color at the end, so a new item shows none until State is next assigned.
        /// </summary>
        public MonitorDeviceItem(IWirelessDeviceService wirelessDeviceService, IColorService colorService, IParserService parserService)
        {
            _wirelessDeviceService = wirelessDeviceService;
            _colorService = colorService;
            _parserService = parserService;

            ExtraSections = new List<SectionValue>();

            _deviceExtraStates = new List<MonitorDeviceExtraState>(2);
            AdditionalStates = new ObservableCollection<MonitorDeviceColoredText>();
            // Starts with the wired icon at height 14, replacing the field default of 36.
            InitializePackage();

            _fullStateBackground = default;
            _stateForeground = default;
        }
        #region Properties

        private ZoneStatusMultiStatusPackage _package;
        public ZoneStatusMultiStatusPackage Package
        {
            get { return _package; }
            set
            {
                // The field is stored first because every helper below reads Package. GetExtraInfo
                // refreshes ExtraSections for OutputNumber. GetAdditionalStates sets
                // _isExtraTampered before the AdditionalStates setter recomputes FullState.
                SetProperty(ref _package, value, nameof(Package));
                DeviceInfo = GetZoneModeInfo();
                ExtraSections = GetExtraInfo(_package.ExtraData);
                AdditionalStates = GetAdditionalStates();
                Id = _package.ZoneNumber;
                DisplayedNumber = _package.ZoneDisplayNumber;

                // Computed members such as IsWireless, PartitionInfo and SignalStrengthText have
                // no setters, so a full refresh is how bindings learn about the new package.
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// False until the first Package is assigned; while it is false, the partition, signal and
        /// wireless members below fall back to empty or false.
        /// </summary>
        public bool HasAdditionalInfo => Package != null;

        public MonitorDeviceState FullState
        {
            get { return _fullState; }
            set
            {
                SetProperty(ref _fullState, value, nameof(FullState));
                // The background is looked up on every assignment, even when the value is
                // unchanged; for example, Tamper reads the key MonitorDeviceBackgroundTamper.
                FullStateBackground = _colorService.GetColor("MonitorDeviceBackground" + value);
            }
        }

        private Color _fullStateBackground;
        public Color FullStateBackground
        {
            get { return _fullStateBackground; }
            set { SetProperty(ref _fullStateBackground, value, nameof(FullStateBackground)); }
        }

        public MonitorDeviceState State
        {
            get { return _state; }
            set
            {
                SetProperty(ref _state, value, nameof(State));

                // The foreground key is MonitorForeground plus the state name. FullState is then
                // recomputed so that an extra tamper flag can still override it.
                StateForeground = _colorService.GetColor("MonitorForeground" + value);
                UpdateFullState();
            }
        }

        private Color _stateForeground;
        public Color StateForeground
        {
            get { return _stateForeground; }
            set { SetProperty(ref _stateForeground, value, nameof(StateForeground)); }
        }


        public ObservableCollection<MonitorDeviceColoredText> AdditionalStates
        {
            get { return _additionalStates; }
            set
            {
                SetProperty(ref _additionalStates, value, nameof(AdditionalStates));
                UpdateFullState();
            }
        }

        public string DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value, nameof(DeviceInfo)); }
        }

        private byte _id;
        public byte Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, nameof(Id)); }
        }

        private string _displayedNumber;
        public string DisplayedNumber
        {
            get { return _displayedNumber; }
            set { SetProperty(ref _displayedNumber, value, nameof(DisplayedNumber)); }
        }

        public string ExtraStateText
        {
            // One character per extra state, the first of its string form, in the order the states
            // were added; for example, BatteryLow then Malfunction gives BM.
            get { return string.Join("", _deviceExtraStates.Select(s => s.ToString()[0])); }
        }

        private string _iconResourceName = "NoneImage";
        public string IconResourceName
        {
            get { return _iconResourceName; }
            set { SetProperty(ref _iconResourceName, value, nameof(IconResourceName)); }
        }


        public ICollection<SectionValue> ExtraSections { get; private set; }

        /// <summary>
        /// A new list is built on every read; with no package it is empty.
        /// </summary>
        public IList<ListItemPartitionModel> PartitionInfo
        {
            get
            {
                if (!HasAdditionalInfo)
                {
                    IList<ListItemPartitionModel> noPartitions = new List<ListItemPartitionModel>();
                    return noPartitions;
                }
                return PartitionHelper.CreatePartitionInfo(Package.ZonePartitions, "MonitorDeviceTooltipDataText");
            }
        }

        public string PartitionInfoUnicode
        {
            get
            {
                if (!HasAdditionalInfo)
                {
                    return string.Empty;
                }
                return PartitionHelper.CreatePartitionInfoAsUnicodeString(Package.ZonePartitions);
            }
        }

        /// <summary>
        /// A zone counts as wireless only by the package's zone mode, whether or not the device
        /// lookup in GetZoneModeInfo succeeded.
        /// </summary>
        public bool IsWireless => HasAdditionalInfo && Package.ZoneMode == ZoneStatusZoneMode.Wireless;

        public string SignalStrengthText => HasAdditionalInfo ? Functions.ValueToPercentString(Package.SignalStrength) : string.Empty;

        public string DeviceType => IsWireless ? Resource.Wireless : Resource.Wired;

        /// <summary>
        /// The siren and keypad checks use the device found during the last GetZoneModeInfo; the
        /// response type is shown for every other zone.
        /// </summary>
        public bool IsWirelessSiren => IsWireless && _wirelessDevice is Siren;

        public bool IsWirelessKeypad => IsWireless && _wirelessDevice is Keypad;

        public bool DisplayResponseType => !IsWirelessSiren && !IsWirelessKeypad;

        /// <summary>
        /// Read from the LineOut entry of ExtraSections; a positive number makes
        /// GetStateFromPackages report the zone as Bridged.
        /// </summary>
        public int OutputNumber => SectionValue.GetValueIfAny(ExtraSections, SectionType.LineOut, 0, 1, 0);

        public bool DisplayOutputNumber => OutputNumber > 0;

        #endregion Properties

        #region Private methods

        private void InitializePackage()
        {
            // first icon
            IconResourceName = "In";
            IconHeight = 14;
        }

        private void UpdateFullState()
        {
            // Tamper wins over any other state, whether it comes from State itself or from the
            // extra tamper warning set in GetAdditionalStates.
            FullState = (State == MonitorDeviceState.Tamper || _isExtraTampered) ? MonitorDeviceState.Tamper : State;
        }

        private string GetZoneModeInfo()
        {
            // Wired modes share the small In icon and a template filled with the mode's name;
            // wireless zones ask the device service for an instance by serial number.
            switch (Package.ZoneMode)
            {
                case ZoneStatusZoneMode.TwoWireSmoke:
                case ZoneStatusZoneMode.OneWireSmoke:
                case ZoneStatusZoneMode.WaterFlow:
                case ZoneStatusZoneMode.NC:
                case ZoneStatusZoneMode.EOL_1K:
                case ZoneStatusZoneMode.EOL_2K:
                case ZoneStatusZoneMode.EOL_4K7:
                case ZoneStatusZoneMode.BlindSpotIR:
                    IconHeight = 14;
                    IconResourceName = "In";
                    return string.Format(Resource.ZoneModeWiredTemplate, Package.ZoneMode);
                case ZoneStatusZoneMode.Wireless:
                    // The lookup result is kept for IsWirelessSiren and IsWirelessKeypad.
                    _wirelessDevice = _wirelessDeviceService.GetDeviceInstance(Package.SerialNumber, 0, 0);
                    if (_wirelessDevice == null)
                    {
                        // When the device is unknown, the icon name and height keep their previous
                        // values.
                        return Resource.DeviceUnknown;
                    }

                    IconResourceName = _wirelessDevice.IconResourceName;
                    IconHeight = 36;

                    return _wirelessDevice.ToString();
                default:
                    // Other modes leave the icon unchanged and show no description.
                    return string.Empty;
            }
        }

        private ObservableCollection<MonitorDeviceColoredText> GetAdditionalStates()
        {
            // The flag is reset first, so a package without a tamper warning clears an earlier
            // extra tamper.
            _isExtraTampered = false;
            ZoneStatusZoneByte zoneStatus = Package.Status;

            var result = new ObservableCollection<MonitorDeviceColoredText>();
            // Wired zones never carry extra warnings.
            if (!IsWireless)
            {
                return result;
            }

            // Each raised status flag adds an orange or red text with a color from the color
            // service and is mirrored into _deviceExtraStates.
            if (zoneStatus.LowBatteryWarning != 0)
            {
                result.Add(new MonitorDeviceColoredText
                {
                    Foreground = _colorService.GetColor("MonitorTextColor"+MonitorTextColor.Orange),
                    Text = Resource.LowBatteryWarning
                });
                SetAdditionalState(MonitorDeviceExtraState.BatteryLow, true);
            }
            else
            {
                SetAdditionalState(MonitorDeviceExtraState.BatteryLow, false);
            }

            // The tamper text is added only when State is not already Tamper, so it never shows
            // twice; GetStateFromPackages removes it again when a tamper state arrives.
            if (zoneStatus.Tamper && State != MonitorDeviceState.Tamper)
            {
                result.Add(new MonitorDeviceColoredText
                {
                    Foreground = _colorService.GetColor("MonitorTextColor"+MonitorTextColor.Red),
                    Text = Resource.Tamper
                });
                _isExtraTampered = true;
            }

            if (zoneStatus.Malfunction)
            {
                result.Add(new MonitorDeviceColoredText
                {
                    Foreground = _colorService.GetColor("MonitorTextColor"+MonitorTextColor.Orange),
                    Text = Resource.Malfunction
                });
                SetAdditionalState(MonitorDeviceExtraState.Malfunction, true);
            }
            else
            {
                SetAdditionalState(MonitorDeviceExtraState.Malfunction, false);
            }

            if (zoneStatus.ServiceTime)
            {
                result.Add(new MonitorDeviceColoredText
                {
                    Foreground = _colorService.GetColor("MonitorTextColor"+MonitorTextColor.Orange),
                    Text = Resource.ServiceTime
                });
                SetAdditionalState(MonitorDeviceExtraState.BatteryLow, true);
            }
            else
            {
                SetAdditionalState(MonitorDeviceExtraState.BatteryLow, false);
            }

            return result;
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Adding skips duplicates and notifies only on a real insert; removing always notifies,
        /// even when the state was absent.
        /// </summary>
        public void SetAdditionalState(MonitorDeviceExtraState state, bool isSet)
        {
            if (isSet)
            {
                if (!_deviceExtraStates.Contains(state))
                {
                    _deviceExtraStates.Add(state);
                    RaisePropertyChanged(() => ExtraStateText);
                }
            }
            else
            {
                _deviceExtraStates.Remove(state);
                RaisePropertyChanged(() => ExtraStateText);
            }
        }

        /// <summary>
        /// Precedence is locked, then tampered, then armed. For example, armed and tampered
        /// together yield Tamper, and locked overrides both with Failure.
        /// </summary>
        public void GetStateFromPackages(bool armed, bool tampered, bool locked)
        {
            if (locked)
            {
                State = MonitorDeviceState.Failure;
            }
            else if (tampered)
            {
                // The package's own tamper flag supersedes the extra warning. The flag is
                // therefore cleared before the State setter recomputes FullState, and the
                // duplicate Tamper text is dropped.
                _isExtraTampered = false;
                State = MonitorDeviceState.Tamper;

                // The entry is matched by its localized text, the same resource used when it was
                // added; removing it in place does not run the AdditionalStates setter.
                var extraInfo = AdditionalStates.FirstOrDefault(s => s.Text == Resource.Tamper);
                if (extraInfo != null)
                {
                    AdditionalStates.Remove(extraInfo);
                }
            }
            else
            {
                if (armed)
                {
                    State = MonitorDeviceState.Armed;
                }
                else if (HasAdditionalInfo)
                {
                    // A disarmed zone with no partition selected is NoPartition unless its type is
                    // one of the 24-hour kinds in Is24Detector. Otherwise, a positive output
                    // number means Bridged and anything else means Disarmed.
                    bool partitionSelected = Package.ZonePartitions.Any(p => p);
                    bool is24Detector = Is24Detector(Package.ZoneType);
                    if (!partitionSelected && !is24Detector)
                    {
                        State = MonitorDeviceState.NoPartition;
                    }
                    else
                    {
                        State = DisplayOutputNumber ? MonitorDeviceState.Bridged : MonitorDeviceState.Disarmed;
                    }
                }
                else
                {
                    // Without a package there is no partition data, so only DisplayOutputNumber
                    // decides between Bridged and Disarmed.
                    State = DisplayOutputNumber ? MonitorDeviceState.Bridged : MonitorDeviceState.Disarmed;
                }
            }
        }

        /// <summary>
        /// Any exception from parsing ends the loop silently and returns the sections collected up
        /// to that point, possibly none.
        /// </summary>
        private ICollection<SectionValue> GetExtraInfo(string extraData)
        {
            var extraSections = new List<SectionValue>();
            try
            {
                var sections = _parserService.GetSections(extraData);
                foreach (var section in sections)
                {
                    extraSections.Add(new SectionValue(section));
                }
            }
            catch
            {
            }

            return extraSections;
        }

        /// <summary>
        /// Receives the package's ZoneType; the listed response types count as 24-hour zones and
        /// bypass the no-partition check.
        /// </summary>
        private bool Is24Detector(InputResponseType responseType)
        {
            switch (responseType)
            {
                case InputResponseType.Burglary24h:
                case InputResponseType.ExitFault:
                case InputResponseType.PanelTamper:
                case InputResponseType.RecoveryAmbulance:
                case InputResponseType.RecoveryFire:
                case InputResponseType.RecoveryPolice:
                    return true;
                default:
                    return false;
            }
        }

        public override string ToString()
        {
            // The localized zone word, a space and the displayed number; for example, Zone 5 when
            // DisplayedNumber is 5.
            return Application.Core.Resources.Resource.Zone + " " + DisplayedNumber;
        }
        #endregion Public methods

        #region Private members

        private IWirelessDeviceService _wirelessDeviceService;
        private IParserService _parserService;

        private List<MonitorDeviceExtraState> _deviceExtraStates;

        private WirelessDevice _wirelessDevice;

        private string _deviceInfo;

        private ObservableCollection<MonitorDeviceColoredText> _additionalStates;

        private MonitorDeviceState _state;

        private bool _isExtraTampered;

        private MonitorDeviceState _fullState;

        /// <summary>
        /// The default of 36 matches the wireless icon size; the constructor lowers it to 14 before
        /// any package arrives.
        /// </summary>
        private double _iconHeight = 36;
        public double IconHeight
        {
            get { return _iconHeight; }
            set { SetProperty(ref _iconHeight, value, nameof(IconHeight)); }
        }

        #endregion
    }
}
