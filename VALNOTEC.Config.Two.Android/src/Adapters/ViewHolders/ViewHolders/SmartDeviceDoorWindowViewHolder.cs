/*
 * Shows a SmartDeviceDoorWindowObservable as a card and follows its changes. OnBindListItem
 * ignores any other type. For a match it keeps a reference, attaches ProprtyChangedAction and then
 * fills every view through InitValues. After that, only changes to DisplayNameFull, Class and
 * ShowTriggers are pushed to the name, info and trigger views. The icon, label background and
 * trigger list keep their bind-time values until the next bind.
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
	public class SmartDeviceDoorWindowViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		#region Private fields

		private readonly BoolToVisibilityConverter _boolToVisibility;
		private readonly Activity _activity;
		private readonly IColorService _colorService;
		/// <summary>
		/// Last bound model, read by ProprtyChangedAction whenever a change notification arrives.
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

		public SmartDeviceDoorWindowViewHolder(View view, Activity activity) : base(view)
		{
			// With a null view, nothing is resolved or looked up, so the fields and view
			// properties remain null.
			if (view == null)
			{
				return;
			}

			_colorService = Mvx.IoCProvider.Resolve<IColorService>();
			
			_boolToVisibility = new BoolToVisibilityConverter();

			_activity = activity;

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
			if (!(listItem is SmartDeviceDoorWindowObservable viewModel))
			{
				return;
			}

			_smartDevice = viewModel;
			// Unsubscribing first means a second bind of the same model still leaves exactly one
			// handler attached.
			_smartDevice.PropertyChanged -= ProprtyChangedAction;
			_smartDevice.PropertyChanged += ProprtyChangedAction;

			InitValues(viewModel);
		}

		#endregion

		#region Private methods

		private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
		{
			// Any property name other than the three below is ignored, and the views keep their
			// current values.
			switch (args.PropertyName)
			{
				case nameof(SmartDeviceDoorWindowObservable.DisplayNameFull):
					Name.Text = _smartDevice.DisplayNameFull;
					break;

				case nameof(SmartDeviceDoorWindowObservable.Class):
					Info.Text = _smartDevice.Class.EnumDescriptionToString();
					break;

				case nameof(SmartDeviceDoorWindowObservable.ShowTriggers):
					// ShowTriggers goes through the bool-to-visibility converter, and the boxed
					// result is cast to ViewStates before it is applied to the trigger view.
					Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(_smartDevice.ShowTriggers, null, null, CultureInfo.CurrentCulture);
					break;
			}
		}

		private void InitValues(SmartDeviceObservable smartDevice)
		{
			AddSvgImage(Image, smartDevice.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorOnSecondaryMainJavaHex), 50);
			Name.Text = smartDevice.DisplayNameFull;
			Info.Text = smartDevice.Class.EnumDescriptionToString();
			// The colour service turns a theme attribute into a resource id for the label
			// background. The same default class colour attribute is used whatever the device
			// class.
			Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.colorSmartMonitorS20DefaultClassColor));
			Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(smartDevice.ShowTriggers, null, null, CultureInfo.CurrentCulture);

			// Triggers are mapped to their list item models and copied into a list. InitGroup then
			// uses the list to fill the itemTriggers area of the main card layout.
			var triggers = smartDevice.Triggers.Select(t => t.ListItemModel).ToList();
			InitGroup(_activity, MainLayout, triggers, Resource.Id.itemTriggers);
		}

		#endregion
	}
}
