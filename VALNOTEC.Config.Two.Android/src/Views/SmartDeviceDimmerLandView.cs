/*
 * Fragment for a dimmer device, shown in MainViewModel's content frame and not added to the back
 * stack. OnCreateView builds a SmartDeviceBaseView over the view model cast to
 * SmartDeviceDimmerViewModel, then calls its InitLocale and then its InitGroups.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        addToBackStack: false,
        ViewModelType = typeof(SmartDeviceDimmerViewModel))]
    public class SmartDeviceDimmerLandView : BaseFragment
    {
        private SmartDeviceBaseView _smartDeviceBase;

        protected override int FragmentId => Resource.Layout.fragment_dimmer_configuration;
        private SmartDeviceDimmerViewModel _smartDeviceDimmerViewModel => ViewModel as SmartDeviceDimmerViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            // A new helper is created on every OnCreateView, so each recreated view is wired
            // afresh.
            _smartDeviceBase = new SmartDeviceBaseView(_smartDeviceDimmerViewModel);

            _smartDeviceBase.InitLocale(view);
            _smartDeviceBase.InitGroups(Activity, view);

            return view;
        }
    }
}
