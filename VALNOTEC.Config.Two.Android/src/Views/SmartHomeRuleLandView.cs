/*
 * Fragment shown in MainViewModel's navigation container that hosts the rule editor for a
 * SmartHomeRuleViewModel, handing all label and list setup to SmartHomeRuleBaseView.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// The fragment replaces the content of fragment_navigation without adding a back-stack entry.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel),
        Resource.Id.fragment_navigation,
        addToBackStack: false,
        ViewModelType = typeof(SmartHomeRuleViewModel))]
    public class SmartHomeRuleLandView : BaseFragment
    {
        private SmartHomeRuleBaseView _smartHomeRuleBaseView;
        protected override int FragmentId => Resource.Layout.smarthome_rule_view;

        /// <summary>
        /// ViewModel is cast with as, so this is null if the bound view model has another type.
        /// </summary>
        private SmartHomeRuleViewModel _smartHomeRuleViewModel => ViewModel as SmartHomeRuleViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // A new helper is made on each OnCreateView call, after the base has produced the
            // view; labels are set before the lists are built.
            _smartHomeRuleBaseView = new SmartHomeRuleBaseView(_smartHomeRuleViewModel);
            _smartHomeRuleBaseView.InitLocale(view);
            _smartHomeRuleBaseView.InitGroups(Activity, view);
            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The helper's OnDestroy detaches its handlers from the view model after the base
            // teardown.
            _smartHomeRuleBaseView.OnDestroy();
        }
    }
}
