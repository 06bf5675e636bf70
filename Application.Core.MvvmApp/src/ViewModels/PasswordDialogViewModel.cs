/*
 * Drives a dialog that asks for a code, password or device data, chosen by PasswordDialogType.
 * Prepare has to run first. It stores the incoming params, starts the outgoing params as a copy of
 * the code, serial and password, and then sets the title and the field list (GeneralGroup) for the
 * dialog type. When the user submits, RetryCommand writes the entered values into the app
 * configuration service where the type calls for it, reads the stored values back into the
 * outgoing params, and closes the dialog with them. Several field models are reused across dialog
 * types, so Prepare resets their labels and values each time.
 */
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using Application.Core.Models;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Services;
using Application.Core.Utils;
using MvvmCross.Localization;

namespace Application.Core.MvvmApp.ViewModels
{
	public class PasswordDialogViewModel : BaseDialogViewModel<PasswordDialogParams, PasswordDialogParams>
	{
		public ICollection<ListItemModel> GeneralGroup
		{
			get => _generalGroup;
			set => SetProperty(ref _generalGroup, value);
		}

		/// <summary>
		/// Cleared only when Prepare sees a first try. On a repeated attempt it keeps any value
		/// that was set before.
		/// </summary>
		public string ExtraInfo { get; set; }

		private ICollection<ListItemModel> _generalGroup;

		/// <summary>
		/// Used by the ServiceCode, DeviceTemporarilyBlocked and OsmData dialogs, each with its own
		/// label, so Prepare sets Text every time before showing it.
		/// </summary>
		private PasswordTextListItemModel _passwordBoxService = new PasswordTextListItemModel(7)
		{
			CanPeek = true,
			IsVisible = true,
			Text = Resources.Resource.ServiceOrInstallerCode,
			Hint = Resources.Resource.EnterCode,
			ValueRegexAction = Functions.IsCodeText
		};

		private PasswordTextListItemModel _passwordBoxFirmware = new PasswordTextListItemModel(7)
		{
			CanPeek = true,
			IsVisible = true,
			Text = Resources.Resource.FirmwareChangeCode,
			Hint = Resources.Resource.EnterCode,
			ValueRegexAction = Functions.IsOnlyDigitsEmptyable
		};

		private PasswordTextListItemModel _monitorDeviceCode = new PasswordTextListItemModel(7)
		{
			Hint = Resources.Resource.EnterDeviceStateCode,
			Text = Resources.Resource.DeviceStateCode,
			CanPeek = true,
			IsVisible = true,
			ValueRegexAction = Functions.IsOnlyDigitsEmptyable
		};

		private PasswordTextListItemModel _passwordBoxOSM = new PasswordTextListItemModel(64)
		{
			CanPeek = true,
			IsVisible = true,
			Text = Resources.Resource.OsmPassword,
			Hint = Resources.Resource.EnterPassword,
			IsNumericOnly = false,
			ValueRegexAction = Functions.IsValidBasicText
		};

		private TextListItemModel _serialNumberOSM = new TextNumericListItemModel(32)
		{
			Text = Resources.Resource.SerialNumber,
			Hint = Resources.Resource.EnterSerialNumber,
			IsVisible = true
		};

		/// <summary>
		/// Offers only Ogi and Horn, so RetryCommand's cast of SelectedItem always yields one of
		/// those two.
		/// </summary>
		private readonly ComboBoxListItemModel _deviceType = new ComboBoxListItemModel
		{
			Text = Resources.Resource.Type,
			ComboBoxItems = new List<object> { OsmDeviceType.Ogi, OsmDeviceType.Horn }
		};

		private readonly IAppConfigurationService _appConfigurationService;

		public PasswordDialogViewModel(IAppConfigurationService appConfigurationService)
		{
			Title = string.Empty;

			_appConfigurationService = appConfigurationService;
		}

		/// <summary>
		/// Relies on enterParams and exitParams set by Prepare. A dialog type without a case here
		/// neither saves anything nor closes the dialog.
		/// </summary>
		public async void RetryCommand()
		{
			switch (enterParams.DialogType)
			{
				case PasswordDialogType.ServiceCode:
				case PasswordDialogType.DeviceTemporarilyBlocked:
				{
					// If the serial number does not parse, TryParse leaves serialNumber at 0, and
					// the code is stored and read under 0.
					uint.TryParse(enterParams.SerialNumber, out var serialNumber);
					_appConfigurationService.SetServiceOrInstallerCode(serialNumber, _passwordBoxService.Value);
					// The result is read back from the service rather than taken from the field,
					// so the caller gets the value the service actually holds.
					exitParams.DeviceCode = _appConfigurationService.GetServiceOrInstallerCode(serialNumber);

					await CloseCommand(exitParams);
					break;
				}
				case PasswordDialogType.OsmPassword:
				{
					_appConfigurationService.SetOsmPassword(_passwordBoxOSM.Value);
					exitParams.Password = _appConfigurationService.GetOsmPassword();

					await CloseCommand(exitParams);
					break;
				}
				case PasswordDialogType.OsmData:
				{
					_appConfigurationService.SetOsmDeviceCode(_passwordBoxService.Value);
					_appConfigurationService.SetOsmSerial(_serialNumberOSM.Value);
					_appConfigurationService.SetOsmDeviceType((OsmDeviceType)_deviceType.SelectedItem);

					exitParams.DeviceCode = _appConfigurationService.GetOsmDeviceCode();
					exitParams.SerialNumber = _appConfigurationService.GetOsmSerial();
					exitParams.DeviceType = _appConfigurationService.GetOsmDeviceType();

					await CloseCommand(exitParams);
					break;
				}
				// The firmware and monitor codes go straight from the field into the result and
				// are not written to the configuration service.
				case PasswordDialogType.FirmwareCode:
				{
					exitParams.DeviceCode = _passwordBoxFirmware.Value;

					await CloseCommand(exitParams);
					break;
				}
				case PasswordDialogType.MonitorDeviceCode:
				{
					exitParams.MonitorDeviceCode = _monitorDeviceCode.Value;
					await CloseCommand(exitParams);
					break;
				}
			}
		}

		private PasswordDialogParams enterParams;
		private PasswordDialogParams exitParams;

		public override void Prepare(PasswordDialogParams dialogParams)
		{
			enterParams = dialogParams;
			// Only DeviceCode, SerialNumber and Password are copied. DeviceType and
			// MonitorDeviceCode in the result stay unset unless RetryCommand fills them.
			exitParams = new PasswordDialogParams
			{
				DeviceCode = dialogParams.DeviceCode,
				SerialNumber = dialogParams.SerialNumber,
				Password = dialogParams.Password
			};

			if (dialogParams.IsFirstTry)
				ExtraInfo = string.Empty;

			switch (enterParams.DialogType)
			{
				case PasswordDialogType.ServiceCode:
				{
					// IsFirstTry chooses between the "required" title and the "wrong value" title,
					// so a repeated prompt tells the user the last entry was rejected.
					Title = dialogParams.IsFirstTry
						? Resources.Resource.ServiceOrInstallerCodeRequired : Resources.Resource.WrongServiceOrInstallerCode;

					_passwordBoxService.Text = Resources.Resource.ServiceOrInstallerCode;
					_passwordBoxService.Value = string.IsNullOrEmpty(enterParams.DeviceCode)
						? string.Empty : enterParams.DeviceCode;

					GeneralGroup = new List<ListItemModel>
					{
						_passwordBoxService
					};

					break;
				}
				case PasswordDialogType.DeviceTemporarilyBlocked:
				{
					Title = Resources.Resource.DeviceIsTemporarilyBlocked;

					_passwordBoxService.Text = Resources.Resource.ServiceOrInstallerCode;
					_passwordBoxService.Value = string.IsNullOrEmpty(enterParams.DeviceCode)
						? string.Empty : enterParams.DeviceCode;

					GeneralGroup = new List<ListItemModel>()
					{
						_passwordBoxService
					};

					break;
				}
				case PasswordDialogType.OsmPassword:
				{
					Title = dialogParams.IsFirstTry
						? Resources.Resource.OsmPasswordRequred : Resources.Resource.WrongOsmPassword;

					_passwordBoxOSM.Value = string.IsNullOrEmpty(enterParams.Password)
						? string.Empty : enterParams.Password;

					GeneralGroup = new List<ListItemModel>
					{
						_passwordBoxOSM
					};

					break;
				}
				case PasswordDialogType.OsmData:
				{
					Title = dialogParams.IsFirstTry
						? Resources.Resource.OsmDataRequired : Resources.Resource.WrongOsmData;

					_passwordBoxService.Text = Resources.Resource.DeviceAccessCode;
					_passwordBoxService.Value = string.IsNullOrEmpty(enterParams.DeviceCode)
						? string.Empty : enterParams.DeviceCode;
					_serialNumberOSM.Value = string.IsNullOrEmpty(enterParams.SerialNumber)
						? string.Empty : enterParams.SerialNumber;
					// A device type of None is shown as Ogi, so the combo box never opens empty.
					_deviceType.SelectedItem = enterParams.DeviceType == OsmDeviceType.None ? OsmDeviceType.Ogi : enterParams.DeviceType;

					GeneralGroup = new List<ListItemModel>
					{
						_serialNumberOSM,
						_passwordBoxService,
						_deviceType
					};

					break;
				}
				case PasswordDialogType.FirmwareCode:
				{
					Title = dialogParams.IsFirstTry
						? Resources.Resource.FirmwareUpdateCodeRequired : Resources.Resource.WrongFirmwareChangeCode;

					_passwordBoxFirmware.Text = Resources.Resource.FirmwareChangeCode;
					// The firmware code field is always cleared and never pre-filled from the
					// incoming params.
					_passwordBoxFirmware.Value = string.Empty;

					GeneralGroup = new List<ListItemModel>
					{
						_passwordBoxFirmware
					};

					break;
				}
				case PasswordDialogType.MonitorDeviceCode:
				{
					Title = Resources.Resource.DeviceStateCodeRequired;

					_monitorDeviceCode.Value = string.IsNullOrEmpty(enterParams.MonitorDeviceCode) ? string.Empty : enterParams.MonitorDeviceCode;

					GeneralGroup = new List<ListItemModel>
					{
						_monitorDeviceCode
					};
					break;
				}
			};
		}
	}
}
