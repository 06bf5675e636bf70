/*
 * Fills the remote controller screen's general options and button functions lists from its view
 * model. RemoteControllerLandView creates this helper and calls InitGroups once its view exists.
 */
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с RemoteControllerBasePage и RemoteControllerLandPage
    public class RemoteControllerBaseView
    {
        private readonly RemoteControllerViewModel _remoteControllerViewModel;

        public RemoteControllerBaseView(RemoteControllerViewModel remoteControllerViewModel)
        {
            _remoteControllerViewModel = remoteControllerViewModel;
        }

        /// <summary>
        /// The given view must contain both generalOptionsList and buttonFunctionsList, because
        /// each group is bound by id inside it.
        /// </summary>
        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _remoteControllerViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _remoteControllerViewModel.ButtonFunctionsGroup, Resource.Id.buttonFunctionsList);
        }
    }
}
