/*
 * Fills a wired output screen's general options and partitions lists from its view model and sets
 * the empty partitions text. The Land fragment calls InitLocale and InitGroups after its view is
 * built.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WiredOutputBasePage и WiredOutputLandPage
    public class WiredOutputBaseView
    {
        private readonly WiredOutputViewModel _wiredOutputViewModel;

        public WiredOutputBaseView(WiredOutputViewModel wiredOutputViewModel)
        {
            _wiredOutputViewModel = wiredOutputViewModel;
        }

        /// <summary>
        /// Unlike the wired input screen there is no interlocking list here, and the view must
        /// contain both list ids.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _wiredOutputViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _wiredOutputViewModel.PartitionsGroup, Resource.Id.partitionsList);
        }

        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.partitionsListEmptyText).Text = Application.Core.Resources.Resource.EmptyList;
        }
    }
}
