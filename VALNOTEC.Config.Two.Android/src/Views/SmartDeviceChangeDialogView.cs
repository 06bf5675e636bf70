/*
 * Progress dialog for a smart device change, bound to SmartDeviceChangeDialogViewModel. Its
 * progress bar mirrors IsIndeterminate: it is set once at creation and again on each change.
 * Unlike the other dialogs, it cannot be closed with the back button or an outside touch. It also
 * hides the keyboard on resume rather than showing it, and calls CancelCommand when it is
 * cancelled.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Android.Widget;
using Android.Content;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel), false)]
    public class SmartDeviceChangeDialogView : BaseDialogFragment<SmartDeviceChangeDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.dialog_smart_device_change;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.DialogLoadingProgressBar);

            // The initial value is set first, because the handler below reacts only to later
            // changes.
            progressBar.Indeterminate = ViewModel.IsIndeterminate;
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.IsIndeterminate))
                {
                    progressBar.Indeterminate = ViewModel.IsIndeterminate;
                }
            };

            return view;
        }

        private void InitLocale(View view)
        {
            // Only the Retry caption is set here; other texts come from the layout.
            view.FindViewById<TextView>(Resource.Id.DialogRetryButton).Text = Application.Core.Resources.Resource.Retry;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);

            return dialog;
        }

        public override void OnResume()
        {
            base.OnResume();
            Functions.HideKeyboard(Activity);
        }

        /// <summary>
        /// Reports the cancel to the view model after the base class has handled it.
        /// </summary>
        public override void OnCancel(IDialogInterface dialogInterface)
        {
            base.OnCancel(dialogInterface);
            ViewModel.CancelCommand();
        }
    }
}
