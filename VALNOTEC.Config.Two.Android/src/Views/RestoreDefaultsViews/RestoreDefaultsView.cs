/*
 * Cancelable dialog for restoring defaults, presented over the main view model. Its content comes
 * entirely from the dialog_restore_defaults layout, handed to the base class through FragmentId.
 * The locale and group steps run after inflation in that order but make no changes, so whatever
 * the dialog shows is defined by the layout and the base class.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

using Application.Core.Resources;


namespace VALNOTEC.Config.Two.Android.Views.RestoreDefaultsViews
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class RestoreDefaultsView : BaseDialogFragment<RestoreDefaultsViewModel>
    {
     
        protected override int FragmentId { get; } = Resource.Layout.dialog_restore_defaults;
        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            
            InitLocale(view);
            InitGroups(view);

            return view;
        }
        
        private void InitGroups(View view)
        {
        }
        private void InitLocale(View view)
        {
        }
            
    }
}
