/*
 * Password entry dialog for AccessToEmiFileDialogViewModel, presented as a dialog fragment over
 * MainViewModel and built from the layout that FragmentId names. OnCreateView lets the base class
 * build the view. It then hands the view model's PasswordGroup and the edit text to
 * Functions.InitInlineGroup and sets the title and button captions from the shared resource
 * strings. The keyboard is shown in OnResume and hidden in OnStop, so it appears only while the
 * dialog is on screen.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel), false)]
    public class AccessToEmiFileDialogView : BaseDialogFragment<AccessToEmiFileDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.dialog_access_to_emi_file;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(view);
            
            InitLocale(view);

            return view;
        }

        private void InitGroups(View view)
        {
            // No button is passed here, unlike the custom value dialog, which passes its OK button
            // along with the edit text.
            Functions.InitInlineGroup(Activity, view, ViewModel.PasswordGroup, Resource.Id.AccessToEmiFileDialogEditText, null);
        }

        private void InitLocale(View view)
        {
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.DialogTitleTextView).Text = Application.Core.Resources.Resource.WrongServiceOrInstallerCode;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.DialogCancelButton).Text = Application.Core.Resources.Resource.Cancel1;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.DialogSaveButton).Text = Application.Core.Resources.Resource.Open;
        }

        public override void OnResume()
        {
            base.OnResume();
            Functions.ShowKeyboardFrom(Context, View);
        }

        public override void OnStop()
        {
            base.OnStop();
            Functions.HideKeyboard(Activity);
        }
    }
}
