/*
 * Fills a device detail layout from a SmartDeviceViewModel, for activities and for a landscape
 * fragment. SmartDeviceBaseView holds the view model and works on a View it is handed. InitLocale
 * writes localized labels into fixed resource ids. InitGroups builds the general, parameter,
 * status and advanced option groups through Functions.InitGroup. The advanced group sits in a
 * collapsible section whose open state lives in the instance. SmartDeviceLandView creates a fresh
 * helper in each OnCreateView and runs both steps on the inflated layout.
 */
using VALNOTEC.Config.Two.Android.Converters;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Populate device options view
    /// </summary>
    public class SmartDeviceBaseView
    {
        private readonly SmartDeviceViewModel _smartDeviceViewModel; // reference to ViewModel
        /// <summary>
        /// Open state of the advanced section. It starts false, so the section is first shown
        /// collapsed, and only the Click handler added in InitAdvanced flips it.
        /// </summary>
        private bool _isExpanded;

        public SmartDeviceBaseView(SmartDeviceViewModel smartDeviceViewModel)
        {
            _smartDeviceViewModel = smartDeviceViewModel;
        }

        public void InitLocale(View view)
        {
            // Every id looked up here must exist in the layout passed in, because each
            // FindViewById result is dereferenced at once.
            view.FindViewById<TextView>(Resource.Id.technical_information).Text = global::Application.Core.Resources.Resource.TechnicalInformation;
            view.FindViewById<TextView>(Resource.Id.product_id).Text = global::Application.Core.Resources.Resource.ProductID;
            view.FindViewById<TextView>(Resource.Id.product_type_id).Text = global::Application.Core.Resources.Resource.ProductTypeID;
            view.FindViewById<TextView>(Resource.Id.manufacturer).Text = global::Application.Core.Resources.Resource.Manufacturer;
            view.FindViewById<TextView>(Resource.Id.node_number).Text = global::Application.Core.Resources.Resource.NodeNumber;
            view.FindViewById<TextView>(Resource.Id.device_class).Text = global::Application.Core.Resources.Resource.DeviceClass;
            ((TextView)view.FindViewById<Button>(Resource.Id.btn_read_data)).Text = global::Application.Core.Resources.Resource.Read;
            ((TextView)view.FindViewById<Button>(Resource.Id.btn_save_data)).Text = global::Application.Core.Resources.Resource.Save;
            view.FindViewById<TextView>(Resource.Id.zwave).Text = global::Application.Core.Resources.Resource.Advanced;
            ((TextView)view.FindViewById<Button>(Resource.Id.btn_save_advanced)).Text = global::Application.Core.Resources.Resource.SaveAdvanced;
            ((TextView)view.FindViewById<Button>(Resource.Id.btn_read_advanced)).Text = global::Application.Core.Resources.Resource.ReadAdvanced;
        }

        public void InitGroups(Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _smartDeviceViewModel.GeneralOptionsGroup, Resource.Id.general_options_group);
            Functions.InitGroup(activity, view, _smartDeviceViewModel.ParametersGroup, Resource.Id.parameters_group);
            Functions.InitGroup(activity, view, _smartDeviceViewModel.StatusOptionsGroup, Resource.Id.status_options_group);

            // Advanced options go last because InitAdvanced also hooks up the expander and sets
            // its first visible state. Calling InitGroups twice on one view adds a second Click
            // handler, and the two would cancel each other on every click.
            InitAdvanced(activity, view);
        }

        private void InitAdvanced(Activity activity, View view)
        {
            // The section is skipped only when the group has an item list and that list is empty.
            // A null group or a null list still goes on to InitGroup and the expander wiring. When
            // skipped, the expander gets no handler and the section keeps the visibility the
            // layout gives it.
            if (_smartDeviceViewModel.AdvancedOptionsGroup?.Items != null && _smartDeviceViewModel.AdvancedOptionsGroup.Items.Count == 0)
            {
                return;
            }

            var expander = view.FindViewById<LinearLayout>(Resource.Id.expander_layout);
            Functions.InitGroup(activity, view, _smartDeviceViewModel.AdvancedOptionsGroup, Resource.Id.advanced_options_group);

            expander.Click += (sender, e) =>
            {
                _isExpanded = !_isExpanded;
                ExpanderStateChanged(view);
            };

            // Applies the starting collapsed state at once, so the section and arrows match
            // _isExpanded before the first click.
            ExpanderStateChanged(view);
        }

        private void ExpanderStateChanged(View view)
        {
            var advancedOptions = view.FindViewById<LinearLayout>(Resource.Id.advanced_options_layout);
            var arrowExpanded = view.FindViewById<ImageView>(Resource.Id.image_arrow_expanded);
            var arrowCollapsed = view.FindViewById<ImageView>(Resource.Id.image_arrow_collapsed);

            // Exactly one arrow is visible at a time. Expanded shows the options and the expanded
            // arrow; collapsed hides both and shows the collapsed arrow. Gone, unlike Invisible,
            // lets the hidden section take no space.
            advancedOptions.Visibility = _isExpanded ? ViewStates.Visible : ViewStates.Gone;
            arrowExpanded.Visibility = _isExpanded ? ViewStates.Visible : ViewStates.Gone;
            arrowCollapsed.Visibility = _isExpanded ? ViewStates.Gone : ViewStates.Visible;
        }
    }

    /// <summary>
    /// Shown inside MainViewModel's nav_host_fragment for a SmartDeviceViewModel. It inflates the
    /// thermostat layout, so that layout must hold every id the helper looks up.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, ViewModelType = typeof(SmartDeviceViewModel))]
    public class SmartDeviceLandView : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.smart_device_thermostat_view;

        /// <summary>
        /// The as cast yields null when the fragment's view model is of another type.
        /// </summary>
        private SmartDeviceViewModel _smartDeviceViewModel => ViewModel as SmartDeviceViewModel;

        /// <summary>
        /// Labels and groups come from SmartDeviceBaseView, as in the other devices' landscape views.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var smartDeviceBase = new SmartDeviceBaseView(_smartDeviceViewModel);
            smartDeviceBase.InitLocale(view);
            smartDeviceBase.InitGroups(Activity, view);
            return view;
        }
    }
}
