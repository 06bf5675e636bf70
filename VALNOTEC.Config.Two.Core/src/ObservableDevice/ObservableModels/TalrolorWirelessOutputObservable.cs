/*
 * Extends the wired output model for outputs backed by a wireless device. Numbering continues past
 * the device's wired outputs: OutputNumberOffset is WiredOutputs + 1, so wireless Id 0 on a device
 * with 8 wired outputs shows as 9. When the device supports wireless sirens with zones,
 * DisplayName shows the one-based wireless device number instead, and DisplayNameWithNumber adds
 * that number in parentheses. Blank names fall back to the wireless device's string form. The
 * group is set to DevicesWithZones, then switched to Output under the same rule as the base class.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Resources;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class TalrolorWirelessOutputObservable : TalrolorWiredOutputObservable, ITalrolorWirelessOutput
    {
        #region Properties

        #region Private fields

        private WirelessDevice _wirelessDevice;
        /// <summary>
        /// Assigned in the constructor after the base constructor has finished, so it is 0 while
        /// the base constructor runs.
        /// </summary>
        private ushort OutputNumberOffset;
        
        private bool DisplayZoneNumberInName;
        /// <summary>
        /// For example, with zones shown and WirelessDevice.Number 2 this gives "3"; without them,
        /// Id 0 and offset 9 give "9".
        /// </summary>
        private string OutputNumber =>
         DisplayZoneNumberInName
            ? $"{WirelessDevice.Number + 1}"
            : $"{Id + OutputNumberOffset}";

        #endregion

        #region Public properties
        
        
        public WirelessDevice WirelessDevice
        {
            get => _wirelessDevice;
            set => SetProperty(ref _wirelessDevice, value);
        }

        public string OutputZone => $"{Resource.Output} {Id + OutputNumberOffset}";

        #endregion

        /// <summary>
        /// Reads WirelessDevice, so it needs a non-null wireless device.
        /// </summary>
        public override string IconResourceName => WirelessDevice.IconResourceName;

        /// <summary>
        /// The base setter already notifies both display names; this override adds OutputZone,
        /// which also depends on Id.
        /// </summary>
        public override ushort Id
        {
            get => base.Id;
            set
            {
                base.Id = value;
                RaisePropertyChanged(() => OutputZone);
            }
        }

        /// <summary>
        /// For example, Id 1, offset 9, zones shown, Number 4 and Name "Siren" give "10. (5)
        /// Siren".
        /// </summary>
        public override string DisplayNameWithNumber =>
            $"{Id + OutputNumberOffset}. "
            + (DisplayZoneNumberInName ? $"({WirelessDevice.Number + 1}) " : "")
            +
            (string.IsNullOrEmpty(Name?.Trim())
                ? $"{_wirelessDevice}"
                : Name);

        /// <summary>
        /// Unlike the base class, this never uses the device's output-name formatter.
        /// </summary>
        public override string DisplayName =>
           OutputNumber + ". " + (string.IsNullOrEmpty(Name?.Trim())
                ? $"{_wirelessDevice}"
                : Name);

        #endregion

        #region Constructors

        public TalrolorWirelessOutputObservable(IDevice device, WirelessOutput output) : base(device, output)
        {
            Id = output.Id;
            WirelessDevice = output.WirelessDevice;
            // For example, a device with 8 wired outputs gives offset 9.
            OutputNumberOffset = (ushort)(device.Counts.WiredOutputs + 1);
            DisplayZoneNumberInName =
                      device.Properties.Support.WirelessSirenWithZones;
            // Overwrites the group the base constructor may already have switched to Output, which
            // is why the zone check is repeated below.
            Group.GroupId = (int)ViewModels.GroupType.DevicesWithZones;
            Group.GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.DevicesWithZones);
            CheckIfDoesntContainZoneNumber(device);
        }

        /// <summary>
        /// Repeats the base class's check so that the DevicesWithZones assignment above does not
        /// undo a switch to Output.
        /// </summary>
        private void CheckIfDoesntContainZoneNumber(IDevice device)
        {
            if (device == null)
            {
                return;
            }
            if (device.Properties.Support.WirelessSirenWithoutZones)
            {
                Group.GroupId = (int)ViewModels.GroupType.Output;
                Group.GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.Output);
            }
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            // Returns DisplayName, where the base class returns DisplayNameWithNumber.
            return DisplayName;
        }

        public override object Clone()
        {
            return OutputFactory.GetWirelessOutput(this);
        }

        #endregion
    }
}
