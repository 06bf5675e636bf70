/*
 * Shows a dialog used while detecting a wireless device, with cancel, close and next-device
 * buttons captioned from the shared string resources. The progress bar turns indeterminate when
 * the view model's IsDetecting becomes true and stops when it becomes false. OnCreateDialog turns
 * off cancelling on the dialog object and on touches outside it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class DetectWirelessDeviceDialogView : BaseDialogFragment<DetectWirelessDeviceDialogViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.dialog_detect_wireless_device;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(rootView);

            var progressBar = rootView.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // Only changes that arrive after the view is created are copied to the bar. Until
            // IsDetecting first changes, the bar keeps the state set in the layout.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "IsDetecting")
                    progressBar.Indeterminate = ViewModel.IsDetecting;
            };

            return rootView;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            // Both switches are turned off on the dialog instance, so neither a back press handled
            // by the dialog nor a tap outside its window closes it.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);

            return dialog;
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.cancelButton).Text = Application.Core.Resources.Resource.Cancel1;
            view.FindViewById<TextView>(Resource.Id.okButton).Text = Application.Core.Resources.Resource.Close;
            view.FindViewById<TextView>(Resource.Id.nextButton).Text = Application.Core.Resources.Resource.DetectNextDevice;
        }
    }
}
