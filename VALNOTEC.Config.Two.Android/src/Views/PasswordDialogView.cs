/*
 * Shows a password dialog whose edit controls are built by the shared inline-group helper from the
 * view model's GeneralGroup, with the buttons captioned Close and Retry. The soft keyboard is
 * shown on every resume so the user can type at once, and hidden on stop so it does not outlive
 * the dialog.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using AndroidX.RecyclerView.Widget;
using MvvmCross;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class PasswordDialogView : BaseDialogFragment<PasswordDialogViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.dialog_password;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(rootView);
            InitGroups(rootView);

            return rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            // View is the root returned from OnCreateView, so it is already set by the time the
            // fragment resumes.
            Functions.ShowKeyboardFrom(Context, View);
        }

        public override void OnStop()
        {
            base.OnStop();
            Functions.HideKeyboard(Activity);
        }

        private void InitGroups(View view)
        {
            // The editGroup container id is passed with this dialog's root view, not the
            // activity's content, and the helper's last argument is given as null.
            Functions.InitInlineGroup(Activity, view, ViewModel.GeneralGroup, Resource.Id.editGroup, null);
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.cancelButton).Text = Application.Core.Resources.Resource.Close;
            // The confirm button gets the Retry caption and the dismiss button the Close caption.
            view.FindViewById<TextView>(Resource.Id.okButton).Text = Application.Core.Resources.Resource.Retry;
        }
    }
}
