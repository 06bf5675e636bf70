/*
 * Confirmation dialog for ConfirmationDialogViewModel, built from the layout that FragmentId
 * names, with no extra setup in OnCreateView.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel), false)]
    public class ConfirmationDialogView : BaseDialogFragment<ConfirmationDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.dialog_confirmation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            // Unlike the smart device change dialog, this one can be dismissed with the back
            // button or by a touch outside it.
            dialog.SetCancelable(true);
            dialog.SetCanceledOnTouchOutside(true);
            
            return dialog;
        }
    }
}
