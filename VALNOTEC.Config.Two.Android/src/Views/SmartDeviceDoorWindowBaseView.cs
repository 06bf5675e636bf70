/*
 * Setup for door and window device screens built on SmartDeviceBaseView. Locale setup is passed
 * through unchanged. InitGroups runs the base group setup and then adds the view model's
 * StatusOptionsGroup with its header image.
 */
using Android.App;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;
using AndroidX.RecyclerView.Widget;
using Android.Widget;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class SmartDeviceDoorWindowBaseView
    {
        private readonly SmartDeviceDoorWindowViewModel _smartDeviceDoorWindowViewModel;
        private readonly SmartDeviceBaseView _smartDeviceBaseView;

        public SmartDeviceDoorWindowBaseView(SmartDeviceDoorWindowViewModel smartDeviceDoorWindowViewModel)
        {
            _smartDeviceDoorWindowViewModel = smartDeviceDoorWindowViewModel;
            // The same view model is given to the base helper, so both helpers act on one object.
            _smartDeviceBaseView = new SmartDeviceBaseView(smartDeviceDoorWindowViewModel);
        }

        public void InitLocale(View view)
        {
            _smartDeviceBaseView.InitLocale(view);
        }

        
        public void InitGroups(Activity activity, View view)
        {
            _smartDeviceBaseView.InitGroups(activity, view);

            Functions.InitGroup(activity, view, _smartDeviceDoorWindowViewModel.StatusOptionsGroup, Resource.Id.SmartDeviceStatusOptionsHeaderBackImage);
        }
    }
}
