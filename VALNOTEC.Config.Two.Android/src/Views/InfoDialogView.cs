/*
 * Shows an informational dialog driven by its view model. Once the base fragment returns the root
 * view, the only setup done here is giving the cancel button the shared Close caption.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class InfoDialogView : BaseDialogFragment<InfoDialogViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.dialog_info;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(rootView);
            InitGroups(rootView);

            return rootView;
        }

        /// <summary>
        /// This method is empty but is still called from OnCreateView, after InitLocale, at the
        /// point where the other dialogs build their groups.
        /// </summary>
        private void InitGroups(View view)
        {
        }

        private void InitLocale(View view)
        {
            // The control with the cancelButton id gets the Close caption.
            view.FindViewById<TextView>(Resource.Id.cancelButton).Text = Application.Core.Resources.Resource.Close;
        }
    }
}
