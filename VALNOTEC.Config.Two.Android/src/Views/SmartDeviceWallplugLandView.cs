/*
 * Places the wallplug smart device screen as a fragment in the main view's content frame. It
 * builds a SmartDeviceBaseView around the SmartDeviceWallplugViewModel, and that object fills the
 * labels and binds the lists on the inflated view.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{   
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, ViewModelType = typeof(SmartDeviceWallplugViewModel))]
    public class SmartDeviceWallplugLandView : BaseFragment
	{
        SmartDeviceBaseView _smartDeviceBase;
        protected override int FragmentId => Resource.Layout.SmartDeviceWallplug;
        /// <summary>
        /// Null when the bound view model is another type; the base view is then built with null.
        /// </summary>
        private SmartDeviceWallplugViewModel _smartDeviceWallplugViewModel => ViewModel as SmartDeviceWallplugViewModel;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			// Created anew on each view creation; InitLocale runs before InitGroups on the same
			// inflated view.
			_smartDeviceBase = new SmartDeviceBaseView(_smartDeviceWallplugViewModel);

			_smartDeviceBase.InitLocale(view);
			_smartDeviceBase.InitGroups(Activity, view);

			return view;
		}
	}
}
