/*
 * A password prompt shown as a dialog fragment over the main screen. When the view is created, the
 * fixed labels are filled from the shared string resources and the password group is bound to its
 * inline input. The code then listens for the view model's property changes. Whenever the error
 * flag turns on, the input gets focus and its text is selected so the user can type again at once.
 * The keyboard helper runs on resume and the hide helper runs on stop.
 */
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Google.Android.Material.TextField;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel))]
    public class AccessToModifyUsersDialogView : BaseDialogFragment<AccessToModifyUsersDialogViewModel>
    {
        /// <summary>
        /// Root view kept from OnCreateView so the property-change handler can look up the inline
        /// edit text later; null until view creation has run.
        /// </summary>
        private View _view;
        protected override int FragmentId => Resource.Layout.AccessToModifyUsersDialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);

            // Labels are set first, then the groups are bound; both steps work on the same newly
            // inflated view.
            InitLocale(_view);
            InitGroups(_view);

            return _view;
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

        private void InitGroups(View view)
        {
            Functions.InitInlineGroup(Activity, view, ViewModel.PasswordGroup, Resource.Id.passwordInputTextView);

            if (ViewModel != null)
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void InitLocale(View view)
        {
            ((TextView)view.FindViewById(Resource.Id.wrongPasswordTextView)).Text = Application.Core.Resources.Resource.WrongAdminCode;
            ((Button)view.FindViewById(Resource.Id.cancelButton)).Text = Application.Core.Resources.Resource.Cancel1;
            ((Button)view.FindViewById(Resource.Id.okButton)).Text = Application.Core.Resources.Resource.Ok;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ErrorVisible turning true triggers this; a false value or any other property
            // name leaves the focus where it is.
            if (e.PropertyName == nameof(ViewModel.ErrorVisible) && ViewModel.ErrorVisible)
            {
                // The edit text is found by the generic inline input id inside the saved root
                // view, so it depends on InitGroups having bound the password group there.
                var editText = _view.FindViewById<TextInputEditText>(Resource.Id.inline_text_input_edit_text);
                editText.RequestFocus();
                editText.SelectAll();
            }
        }
    }
}
