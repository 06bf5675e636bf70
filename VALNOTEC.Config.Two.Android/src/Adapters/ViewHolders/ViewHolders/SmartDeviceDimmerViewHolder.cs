/*
 * Renders one SmartDeviceDimmerObservable as a card and keeps the card in step with it. Binding
 * accepts only that type, stores it, subscribes to its PropertyChanged and fills the card once.
 * Later notifications for the full display name, the class or trigger visibility update just the
 * matching view. The icon, the label colour and the trigger group are drawn only at bind time.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using Java.Lang;
using MvvmCross;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ViewHolders
{
	public class SmartDeviceDimmerViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		#region Private fields

		private readonly BoolToVisibilityConverter _boolToVisibility;
		private readonly Activity _activity;
		private readonly IColorService _colorService;
		/// <summary>
		/// The model currently bound. The property handler reads its values from this field, not
		/// from the event sender.
		/// </summary>
		private SmartDeviceObservable _smartDevice;

		#endregion

		#region Public properties

		public ImageView Image { get; }
		public TextView Name { get; }
		public TextView Info { get; }
		public View Label { get; }
		public View Triggers { get; }
		public View MainLayout { get; }

		#endregion

		#region Ctors

		public SmartDeviceDimmerViewHolder(View view, Activity activity) : base(view)
		{
			// A null view leaves the colour service, the activity, the converter and every view
			// property null.
			if (view == null)
			{
				return;
			}

			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			_activity = activity;

			_boolToVisibility = new BoolToVisibilityConverter();

			Image = view.FindViewById<ImageView>(Resource.Id.cardImage);
			Name = view.FindViewById<TextView>(Resource.Id.lblName);
			Info = view.FindViewById<TextView>(Resource.Id.lblStatus);
			Label = view.FindViewById(Resource.Id.label1);
			Triggers = view.FindViewById(Resource.Id.itemTriggers);
			MainLayout = view.FindViewById(Resource.Id.cardMain);
		}

		#endregion

		#region Public methods

		public void OnBindListItem(object listItem)
		{
			if (!(listItem is SmartDeviceDimmerObservable viewModel))
			{
				return;
			}

			_smartDevice = viewModel;
			// Removing before adding keeps a single subscription when the same model is bound to
			// this holder again.
			_smartDevice.PropertyChanged -= ProprtyChangedAction;
			_smartDevice.PropertyChanged += ProprtyChangedAction;

			InitValues(viewModel);
		}

		#endregion

		#region Private methods

		private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
		{
			switch (args.PropertyName)
			{
				case nameof(SmartDeviceDimmerObservable.DisplayNameFull):
					Name.Text = _smartDevice.DisplayNameFull;
					break;

				case nameof(SmartDeviceDimmerObservable.Class):
					Info.Text = _smartDevice.Class.EnumDescriptionToString();
					break;

				case nameof(SmartDeviceDimmerObservable.ShowTriggers):
					// The converter returns an object, and casting it to ViewStates turns the
					// ShowTriggers flag into a visibility value for the trigger area.
					Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(_smartDevice.ShowTriggers, null, null, CultureInfo.CurrentCulture);
					break;
			}
		}

		private void InitValues(SmartDeviceObservable smartDevice)
		{
			AddSvgImage(Image, smartDevice.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorOnSecondaryMainJavaHex), 50);
			Name.Text = smartDevice.DisplayNameFull;
			Info.Text = smartDevice.Class.EnumDescriptionToString();
			Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.colorSmartMonitorS20DefaultClassColor));
			Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(smartDevice.ShowTriggers, null, null, CultureInfo.CurrentCulture);

			// Each trigger is projected to its ListItemModel, and the result is turned into a
			// list. InitGroup then builds the trigger group inside the card's main layout under
			// the itemTriggers id.
			var triggers = smartDevice.Triggers.Select(t => t.ListItemModel).ToList();
			InitGroup(_activity, MainLayout, triggers, Resource.Id.itemTriggers);
		}

		#endregion
	}
}
