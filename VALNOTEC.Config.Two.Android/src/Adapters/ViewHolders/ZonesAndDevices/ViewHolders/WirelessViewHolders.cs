/*
 * Two row holders, one for keypads and one for outputs, follow the same pattern. Each builds its
 * own nested RecyclerView for partition details, with a PartitionInfoAdapter and a
 * MarginItemDecoration. Binding takes either a view model wrapping the observable, which gets a
 * live PropertyChanged subscription, or the bare observable, which is drawn once with no updates.
 * A change notification refreshes only the affected text or the partition list. The icon, the
 * type-and-serial text and the label colour are set only at bind.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using Java.Lang;
using MvvmCross;
using System.ComponentModel;
using static Application.Core.Resources.Resource;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class WirelessKeypadViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
		#region Private fields

		private readonly IColorService _colorService;
		/// <summary>
		/// Each holder owns one partition adapter for its nested list. ChangeCollection swaps the
		/// adapter's contents on bind and whenever PartitionInfo changes.
		/// </summary>
		private readonly PartitionInfoAdapter _adapter;
		/// <summary>
		/// The observable this holder is subscribed to, or null when the last bind used the bare
		/// observable path.
		/// </summary>
		private WirelessKeypadObservable _input;

		#endregion Private fields

		#region Public properties

		public ImageView Image { get; }
		public TextView DisplaName { get; }
		public TextView ResponseTypeInfo { get; }
		public TextView TypeAndSerialNumber { get; }
		public RecyclerView PartitionInfo { get; }
		public View Label { get; }

		#endregion Public properties

		#region Ctors

		public WirelessKeypadViewHolder(View view) : base(view)
		{
			if (view == null)
			{
				return;
			}

			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			Image = view.FindViewById<ImageView>(Resource.Id.cardImage);
			DisplaName = view.FindViewById<TextView>(Resource.Id.cardZoneName);
			TypeAndSerialNumber = view.FindViewById<TextView>(Resource.Id.lblDeviceSerialNumber);
			PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.recycler2);
			ResponseTypeInfo = view.FindViewById<TextView>(Resource.Id.lblZoneInfo);
			Label = view.FindViewById(Resource.Id.label1);

			var itemDecoration = new MarginItemDecoration();

			_adapter = new PartitionInfoAdapter();

			PartitionInfo.AddItemDecoration(itemDecoration);
			PartitionInfo.SetAdapter(_adapter);
		}

		#endregion Ctors


		#region Public methods

		public void OnBindListItem(object listItem)
		{
			if (listItem == null)
			{
				return;
			}

			// Detaching from the observable bound before stops a recycled holder from receiving
			// another row's changes.
			if (_input != null)
			{
				_input.PropertyChanged -= ProprtyChangedAction;
				_input = null;
			}

			if (listItem is WirelessKeypadViewModel viewModel)
			{
				_input = viewModel.Input;
				// Removing first keeps a single subscription even if this handler was already
				// attached to the new observable.
				_input.PropertyChanged -= ProprtyChangedAction;
				_input.PropertyChanged += ProprtyChangedAction;

				InitValues(viewModel.Input);
			}
			else if (listItem is WirelessKeypadObservable wirelessKeypadObservable)
			{
				// The bare observable is drawn once and is neither stored nor subscribed, so later
				// changes to it don't reach this row.
				InitValues(wirelessKeypadObservable);
			}
		}

		#endregion Public methods


		#region Private Methods

		private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
		{
			switch (args.PropertyName)
			{
				case nameof(WirelessKeypadObservable.DisplayName):
					DisplaName.Text = _input.DisplayName;
					break;

				// Both properties share a case because the text depends on both. While
				// IsInterlockingPermanent is true the row shows Locked, whatever ResponseTypeInfo
				// holds; once it turns false, ResponseTypeInfo shows again.
				case nameof(WirelessKeypadObservable.IsInterlockingPermanent):
				case nameof(WirelessKeypadObservable.ResponseTypeInfo):
					ResponseTypeInfo.Text = _input.IsInterlockingPermanent ? Locked : _input.ResponseTypeInfo;
					break;

				case nameof(WirelessKeypadObservable.PartitionInfo):
					_adapter.ChangeCollection(_input.PartitionInfo);
					break;
			}
		}

		private void InitValues(WirelessKeypadObservable wirelessKeypadObservable)
		{
			AddSvgImage(Image, wirelessKeypadObservable.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorOnSecondaryMainJavaHex), 50);

			DisplaName.Text = wirelessKeypadObservable.DisplayName;
			ResponseTypeInfo.Text = wirelessKeypadObservable.IsInterlockingPermanent ? Locked : wirelessKeypadObservable.ResponseTypeInfo;
			// The type and serial text comes from the WirelessDevice and is not refreshed by the
			// property handler.
			TypeAndSerialNumber.Text = wirelessKeypadObservable.WirelessDevice.TypeAndSerialNumber;

			_adapter.ChangeCollection(wirelessKeypadObservable.PartitionInfo);
			// Keypad rows use the partition class colour attribute, while output rows use the
			// output transmitter class colour attribute.
			Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.colorPartitionS00ClassColor));
		}

		#endregion Private Methods
	}

	#region Output
	/// <summary>
	/// Same binding pattern as the keypad holder, but for TalrolorWirelessOutputObservable. It
	/// shows an output zone text where the keypad shows response type info, and it has no locked
	/// override.
	/// </summary>
	public class WirelessOutputViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		#region Private fields

		private readonly IColorService _colorService;
		private readonly PartitionInfoAdapter _adapter;
		/// <summary>
		/// Observable subscribed by the last view model bind; it is null after a bind with the bare
		/// observable.
		/// </summary>
		private TalrolorWirelessOutputObservable _output;

		#endregion Private fields

		#region Public properties

		public ImageView Image { get; }
		public TextView DisplaName { get; }
		public TextView OutputZone { get; }
		public TextView TypeAndSerialNumber { get; }
		public RecyclerView PartitionInfo { get; }
		public View Label { get; }

		#endregion Public properties

		#region Ctors

		public WirelessOutputViewHolder(View view) : base(view)
		{
			if (view == null)
			{
				return;
			}

			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			Image = view.FindViewById<ImageView>(Resource.Id.cardImage);
			DisplaName = view.FindViewById<TextView>(Resource.Id.cardZoneName);
			OutputZone = view.FindViewById<TextView>(Resource.Id.lblOutputZone);
			TypeAndSerialNumber = view.FindViewById<TextView>(Resource.Id.lblDeviceSerialNumber);
			PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.recycler2);
			Label = view.FindViewById(Resource.Id.label1);

			var itemDecoration = new MarginItemDecoration();

			_adapter = new PartitionInfoAdapter();

			PartitionInfo.AddItemDecoration(itemDecoration);
			PartitionInfo.SetAdapter(_adapter);
		}

		#endregion Ctors


		#region Public methods

		public void OnBindListItem(object listItem)
		{
			if (listItem == null)
			{
				return;
			}

			// Unsubscribing the old observable first means a recycled holder stops updating from
			// the row it showed before.
			if (_output != null)
			{
				_output.PropertyChanged -= ProprtyChangedAction;
				_output = null;
			}

			if (listItem is WirelessOutputViewModel viewModel)
			{
				_output = viewModel.Output;
				_output.PropertyChanged -= ProprtyChangedAction;
				_output.PropertyChanged += ProprtyChangedAction;

				InitValues(_output);
			}
			else if (listItem is TalrolorWirelessOutputObservable wirelessOutputObservable)
			{
				// There is no subscription on this path, so changes to DisplayName, OutputZone or
				// PartitionInfo are not shown until the row is bound again.
				InitValues(wirelessOutputObservable);
			}
		}

		#endregion Public methods


		#region Private Methods

		/// <summary>
		/// Handles only DisplayName, OutputZone and PartitionInfo. TypeAndSerialNumber, the icon
		/// and the label colour stay as they were set at bind.
		/// </summary>
		private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
		{
			switch (args.PropertyName)
			{
				case nameof(TalrolorWirelessOutputObservable.DisplayName):
					DisplaName.Text = _output.DisplayName;
					break;

				case nameof(TalrolorWirelessOutputObservable.OutputZone):
					OutputZone.Text = _output.OutputZone;
					break;

				case nameof(TalrolorWirelessOutputObservable.PartitionInfo):
					_adapter.ChangeCollection(_output.PartitionInfo);
					break;
			}
		}

		private void InitValues(TalrolorWirelessOutputObservable wirelessOutputObservable)
		{
			AddSvgImage(Image, wirelessOutputObservable.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorOnSecondaryMainJavaHex), 50);

			DisplaName.Text = wirelessOutputObservable.DisplayName;
			OutputZone.Text = wirelessOutputObservable.OutputZone;
			TypeAndSerialNumber.Text = wirelessOutputObservable.WirelessDevice.TypeAndSerialNumber;

			_adapter.ChangeCollection(wirelessOutputObservable.PartitionInfo);
			// The colour service resolves the colour attribute to a resource id, which then
			// becomes the label's background.
			Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.colorOutputS12TransmitterClassColor));
		}

		#endregion Private Methods
	}
	#endregion
}
