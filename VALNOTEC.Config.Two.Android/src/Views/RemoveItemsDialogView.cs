/*
 * Dialog asking the user to confirm the removal of items, bound to RemoveItemsDialogViewModel;
 * OnCreateView only sets the Cancel and Remove captions on the view the base class builds.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel), false)]
    public class RemoveItemsDialogView : BaseDialogFragment<RemoveItemsDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.dialog_remove_items;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitLocale(view);
            
            return view;
        }

        private void InitLocale(View view)
        {
            // Uses Cancel2, not the Cancel1 text that the other dialogs use.
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.DialogCancelButton).Text = Application.Core.Resources.Resource.Cancel2;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.DialogSaveButton).Text = Application.Core.Resources.Resource.Remove;
        }
    }
}
