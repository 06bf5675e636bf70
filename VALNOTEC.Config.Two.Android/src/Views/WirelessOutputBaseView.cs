/*
 * Fills a wireless output screen's general options and partitions lists from its view model and
 * sets the empty partitions text. Both methods search the given view by id, so it must already be
 * inflated.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WirelessOutputBasePage и WirelessOutputLandPage
    public class WirelessOutputBaseView
    {
        private WirelessOutputViewModel _wirelessOutputViewModel;

        public WirelessOutputBaseView(WirelessOutputViewModel wirelessOutputViewModel)
        {
            _wirelessOutputViewModel = wirelessOutputViewModel;
        }

        /// <summary>
        /// The view must contain generalOptionsList and partitionsList.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _wirelessOutputViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _wirelessOutputViewModel.PartitionsGroup, Resource.Id.partitionsList);
        }

        /// <summary>
        /// Only the empty-list text of the partitions list is localised.
        /// </summary>
        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.partitionsListEmptyText).Text = Application.Core.Resources.Resource.EmptyList;
        }
    }
}
