/*
 * Cancelable confirmation dialog for restoring defaults, built on the shared options layout. After
 * inflation it only relabels the cancel and apply controls with core strings, since its group
 * setup does nothing.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

using CoreResource = Application.Core.Resources.Resource;


namespace VALNOTEC.Config.Two.Android.Views.RestoreDefaultsViews
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class RestoreDefaultsDialogView : BaseDialogFragment<RestoreDefaultsDialogViewModel>
    {
     
        protected override int FragmentId { get; } = Resource.Layout.dialog_options;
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
        /// <summary>
        /// Both controls are looked up as TextView, which Button derives from, so the layout can
        /// declare either type here.
        /// </summary>
        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.cancel_btn).Text = CoreResource.Cancel2;
            view.FindViewById<TextView>(Resource.Id.Apply_tv).Text = CoreResource.AnswerRestore;

        }
            
    }
}
