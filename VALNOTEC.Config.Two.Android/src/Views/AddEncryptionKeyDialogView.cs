/*
 * Shows a dialog where the user types an encryption key. The base dialog fragment returns the root
 * view, then the buttons get their captions from the shared string resources and the key field is
 * set up. The soft keyboard is shown on every resume and hidden on stop, so it does not stay over
 * the screen after the dialog goes away.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class AddEncryptionKeyDialogView : BaseDialogFragment<AddEncryptionKeyDialogViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.dialog_add_encryption_key;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            // These helpers run after base.OnCreateView because both look up their controls in the
            // root view it returns.
            InitLocale(rootView);
            InitGroups(rootView);

            return rootView;
        }

        private void InitGroups(View view)
        {
            var keyEdit = view.FindViewById<EditText>(Resource.Id.encryptionKeyEdit);
            if (keyEdit != null)
            {
                // The new filter is added to the field's existing filters instead of replacing
                // them, so any filter already set on the field stays in force alongside
                // upper-casing. Typing "ab12" shows as "AB12".
                var filters = keyEdit.GetFilters().ToList();
                filters.Add(new InputFilterAllCaps());
                keyEdit.SetFilters(filters.ToArray());
                keyEdit.RequestFocus();
            }                
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.cancelButton).Text = Application.Core.Resources.Resource.Cancel1;
            view.FindViewById<TextView>(Resource.Id.okButton).Text = Application.Core.Resources.Resource.Add;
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
