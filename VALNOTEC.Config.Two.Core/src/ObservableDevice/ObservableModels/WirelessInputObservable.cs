/*
 * Extends the wired input model with a linked wireless device and its wireless-specific flags, and
 * takes the icon and fallback name from that device. A static factory picks the observable
 * subclass from the device's runtime type, falling back to the general wireless input or keypad
 * class. Clone passes the object to InputFactory.GetWirelessInput instead of the wired factory
 * method.
 */
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.WirelessDevices.Keypads.Models;
using Application.Core.Domain.WirelessDevices.MotionDetectors.Models;
using Application.Core.Factories;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices.Keypads;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class WirelessInputObservable : TalrolorWiredInputObservable, IWirelessInput
    {
		private WirelessDevice _wirelessDevice;
		private bool _signalAlarmWithLED;
		private bool _veryFrequentAlarms;
		private int _externalWiredDetector;

		public WirelessDevice WirelessDevice
		{
			get => _wirelessDevice;
			set => SetProperty(ref _wirelessDevice, value);
		}

		/// <summary>
		/// Hides the base DisplayName rather than overriding it. This version already includes the
		/// number, and it uses the device's ToString when the name is blank. Code that holds the
		/// base type still gets the base text.
		/// </summary>
		public new string DisplayName
		{
			get
			{
				// With a blank name, a device must be set, because its ToString supplies the name.
				string name = string.IsNullOrEmpty(Name?.Trim()) ? _wirelessDevice.ToString() : Name;
				return SupportNamedLines
					? $"{(NamedLine)(Id + 1)}. {name}"
					: $"{Id + 1}. {name}";
			}
		}

		public bool SignalAlarmWithLED
		{
			get => _signalAlarmWithLED;
			set => SetProperty(ref _signalAlarmWithLED, value);
		}

		public bool VeryFrequentAlarms
		{
			get => _veryFrequentAlarms;
			set => SetProperty(ref _veryFrequentAlarms, value);
		}

		public int ExternalWiredDetector
		{
			get => _externalWiredDetector;
			set
			{
				SetProperty(ref _externalWiredDetector, value);
			}
		}
		
		/// <summary>
		/// Without a device the icon falls back to "NoneIcon". The Pircam and old-type checks below
		/// have no such guard and need a device to be set.
		/// </summary>
		public override string IconResourceName => WirelessDevice != null ? WirelessDevice.IconResourceName : "NoneIcon";

		public bool IsPircamDetector => _wirelessDevice.Type == WirelessDeviceType.MotionDetectorPircam;

		public bool IsOldTypeDetector => WirelessDevice.RadioType == RadioType.OldType;
		
		public WirelessInputObservable()
		{
			WirelessDevice = null;
			// -1 is the starting value when no source input supplies an external wired detector.
			ExternalWiredDetector = -1;
		}

		public WirelessInputObservable(WirelessInput input)
			: base(input)
		{
			WirelessDevice = input.WirelessDevice;
			SignalAlarmWithLED = input.SignalAlarmWithLED;
			VeryFrequentAlarms = input.VeryFrequentAlarms;
			ExternalWiredDetector = input.ExternalWiredDetector;
		}

		/// <summary>
		/// Binds to the hiding DisplayName, so the text carries the number and the device-based
		/// fallback name.
		/// </summary>
		public override string ToString() => DisplayName;

		public override object Clone() => InputFactory.GetWirelessInput(this);
	}

	public static class WirelessInputObservableFactory
	{
		public static WirelessInputObservable GetWirelessInputObservable(WirelessInput input)
		{
			WirelessInputObservable instance = null;
			// Type patterns are tested in order. Any other device type, and a null device, takes
			// the default branch.
			switch (input.WirelessDevice)
			{
				case Pir30MotionDetector _: instance = new Pir30Observable(input); break;
				case Pircam30MotionDetector _: instance = new Pircam30Observable(input); break;
				default: instance = new WirelessInputObservable(input); break;
			}
			return instance;
		}

		public static WirelessKeypadObservable GetWirelessKeypadObservable(WirelessInput input)
		{
			WirelessKeypadObservable instance = null;
			switch (input.WirelessDevice)
			{
				case Kp3wKeypad _: instance = new KP3WObservable(input); break;
				default: instance = new WirelessKeypadObservable(input); break;
			}
			return instance;
		}
	}
}
