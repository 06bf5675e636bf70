/*
 * Fills the general options list of a wireless keypad screen from its view model. The Land
 * fragment calls InitGroups after inflating its view.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WirelessKeypadBasePage и WirelessKeypadLandPage
    public class WirelessKeypadBaseView
    {
        private WirelessKeypadViewModel _wirelessKeypadViewModel;

        public WirelessKeypadBaseView(WirelessKeypadViewModel wirelessKeypadViewModel)
        {
            _wirelessKeypadViewModel = wirelessKeypadViewModel;
        }

        /// <summary>
        /// The view must contain generalOptionsList, and this screen has no locale step.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _wirelessKeypadViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
        }
    }
}
