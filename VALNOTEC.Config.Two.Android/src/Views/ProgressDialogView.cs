/*
 * Shows a progress dialog that copies the view model's IsIndeterminate flag to its progress bar
 * and turns cancelling the dialog into the view model's CancelCommand. OnCreateDialog stops
 * outside touches from closing it. When the view model reports CannotCancel, it turns cancelling
 * off on both the fragment and the dialog, so OnCancel is not reached through a back press. The
 * keyboard is hidden on each resume so it does not cover the progress display.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class ProgressDialogView : BaseDialogFragment<ProgressDialogViewModel>, IDialogInterfaceOnCancelListener
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.dialog_progress;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(rootView);

            ProgressBar progressBar = rootView.FindViewById<ProgressBar>(Resource.Id.progressBar);

            ViewModel.PropertyChanged += (sender, args) =>
            {
                // The bar keeps its layout state until the first IsIndeterminate change arrives
                // after the view is created.
                if (args.PropertyName == "IsIndeterminate")
                    progressBar.Indeterminate = ViewModel.IsIndeterminate;
            };

            return rootView;
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.okButton).Text = Application.Core.Resources.Resource.Retry;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            dialog.SetCanceledOnTouchOutside(false);

            // CannotCancel is read once, when the dialog is created. A later change to it does not
            // alter this dialog.
            if (ViewModel.CannotCancel)
            {
                // DialogFragment applies its own Cancelable value to the dialog it manages, so the
                // fragment property and the dialog are both set to false.
                Cancelable = false;
                dialog.SetCancelable(false);
            }

            return dialog;
        }

        public override void OnResume()
        {
            base.OnResume();
            Functions.HideKeyboard(Activity);
        }

        public override void OnCancel(IDialogInterface dialogInterface)
        {
            // The base call runs first, then CancelCommand, so every cancel of this dialog also
            // reaches the view model.
            base.OnCancel(dialogInterface);
            ViewModel.CancelCommand();
        }
    }
}
