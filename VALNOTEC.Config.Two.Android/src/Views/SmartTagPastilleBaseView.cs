/*
 * Fills the general options list of a smart tag pastille screen from its view model. The Land
 * fragment calls it after its view is inflated.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с SmartTagPastilleBasePage и SmartTagPastilleLandPage
    public class SmartTagPastilleBaseView
    {
        private readonly SmartTagPastilleViewModel _smartTagPastilleViewModel;

        public SmartTagPastilleBaseView(SmartTagPastilleViewModel smartTagPastilleViewModel)
        {
            _smartTagPastilleViewModel = smartTagPastilleViewModel;
        }

        /// <summary>
        /// Only the general options group is bound, so the view must contain generalOptionsList.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _smartTagPastilleViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
        }
    }
}
