/*
 * Dialog for entering a custom value, bound to CustomValueDialogViewModel. OnCreateView first sets
 * the Cancel and Save captions. It then passes the view model's GeneralGroup, the edit text and
 * the OK button to Functions.InitInlineGroup. As in the password dialog, the soft keyboard is
 * shown on resume and hidden on stop.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using Android.Widget;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel), false)]
    public class CustomValueDialogView : BaseDialogFragment<CustomValueDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.dialog_custom_value;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            InitGroups(view);

            return view;
        }

        private void InitGroups(View view)
        {
            // The OK button is looked up here so it can be passed along with the edit text;
            // InitLocale has already set its caption to Save.
            var saveButton = view.FindViewById<Button>(Resource.Id.DialogOkButton);
            Functions.InitInlineGroup(Activity, view, ViewModel.GeneralGroup, Resource.Id.DialogEditText, saveButton);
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

        private void InitLocale(View view)
        {
            view.FindViewById<Button>(Resource.Id.DialogCancelButton).Text = Application.Core.Resources.Resource.Cancel1;
            view.FindViewById<Button>(Resource.Id.DialogOkButton).Text = Application.Core.Resources.Resource.Save;
        }
    }
}
