/*
 * Shows the scene editor as a fragment inside MainViewModel's sub-content frame. It reuses the
 * activity's layout and hands all setup and teardown to SmartHomeSceneBaseView.
 */
using Android.OS;
using Android.Views;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static Android.Views.ViewGroup;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.SubContentFrame, ViewModelType = typeof(SmartHomeSceneViewModel))]
    public class SmartHomeSceneLandView : BaseFragment
    {
        private SmartHomeSceneBaseView _smartHomeSceneBaseView;

        protected override int FragmentId => Resource.Layout.activity_smart_home_scene;

        /// <summary>
        /// Uses an as-cast, so the value is null if the bound view model is of another type.
        /// </summary>
        private SmartHomeSceneViewModel _smartHomeSceneViewModel => ViewModel as SmartHomeSceneViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // A new helper is made on each view creation and bound to the fragment's view model.
            // Labels are filled before the groups are built.
            _smartHomeSceneBaseView = new SmartHomeSceneBaseView(_smartHomeSceneViewModel);
            _smartHomeSceneBaseView.InitLocale(view);
            _smartHomeSceneBaseView.InitGroups(Activity, view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _smartHomeSceneBaseView.OnDestroy();
        }
    }
}
