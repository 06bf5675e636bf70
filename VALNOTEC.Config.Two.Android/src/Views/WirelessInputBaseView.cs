/*
 * Fills a wireless input screen with general options, interlocking and partitions lists from its
 * view model and sets the empty partitions text. Both methods search the given view by id, so it
 * must already be inflated.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WirelessInputBasePage и WirelessInputLandPage
    public class WirelessInputBaseView
    {
        /// <summary>
        /// Set once by the constructor, and InitGroups reads its three groups.
        /// </summary>
        private WirelessInputViewModel _wirelessInputViewModel;

        public WirelessInputBaseView(WirelessInputViewModel wirelessInputViewModel)
        {
            _wirelessInputViewModel = wirelessInputViewModel;
        }

        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _wirelessInputViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _wirelessInputViewModel.InterlockinGroup, Resource.Id.interlockinList);
            Functions.InitGroup(activity, view, _wirelessInputViewModel.PartitionsGroup, Resource.Id.partitionsList);
        }

        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.partitionsListEmptyText).Text = Application.Core.Resources.Resource.EmptyList;
        }
    }
}
