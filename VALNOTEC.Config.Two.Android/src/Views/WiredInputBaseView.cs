/*
 * Fills a wired input screen with three lists from its view model: general options, interlocking
 * and partitions. It also sets the text shown when the partitions list is empty, and the Land
 * fragment calls both methods after inflating its view.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WiredInputBasePage и WiredInputLandPage
    public class WiredInputBaseView
    {
        private readonly WiredInputViewModel _wiredInputViewModel;

        public WiredInputBaseView(WiredInputViewModel wiredInputViewModel)
        {
            _wiredInputViewModel = wiredInputViewModel;
        }

        /// <summary>
        /// The view must contain generalOptionsList, interlockinList and partitionsList.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _wiredInputViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _wiredInputViewModel.InterlockinGroup, Resource.Id.interlockinList);
            Functions.InitGroup(activity, view, _wiredInputViewModel.PartitionsGroup, Resource.Id.partitionsList);
        }

        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.partitionsListEmptyText).Text = Application.Core.Resources.Resource.EmptyList;
        }
    }
}
