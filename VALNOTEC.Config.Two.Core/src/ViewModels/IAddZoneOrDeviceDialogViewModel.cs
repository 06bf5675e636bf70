using System;
using Application.Core.Domain.WirelessDevices;
using VALNOTEC.Config.Two.Core.Models.ZonesAndDevices;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// Implemented by the dialog that adds a zone or a wireless device.
	/// </summary>
	public interface IAddZoneOrDeviceDialogViewModel
	{
		/// <summary>
		/// Get the function that validates if the selected wireless device is valid
		/// </summary>
		Func<WirelessDevice, bool, ValidateDeviceTypeResult> IsCorrectWirelessDeviceType { get; set; }
	}
}
