/*
 * A status tab hosted by the view pager and tab layout of ControlPanelViewModel's activity and
 * bound to ControlPanelStatusViewModel. OnCreateView takes the view from the base fragment, and
 * InitLocale then writes the translated captions into it. The labels match those in
 * ControlPanelStatusLandView, which uses the same layout.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AppResources = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxTabLayoutPresentation(
        ActivityHostViewModelType = typeof(Core.ViewModels.ControlPanelViewModel),
        ViewPagerResourceId = Resource.Id.viewPager,
        TabLayoutResourceId = Resource.Id.tabLayout)]
    public class ControlPanelStatusView : BaseFragment<Core.ViewModels.ControlPanelStatusViewModel>
    {
        protected override int FragmentId => Resource.Layout.controlPanelStatusView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);         

            return view;
        }

        /// <summary>
        /// Sets only the static captions; the values shown beside them are not written here. Every
        /// id must exist in controlPanelStatusView, otherwise the Text assignment on the null
        /// lookup throws.
        /// </summary>
        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.typeTextView).Text = AppResources.Type;
            view.FindViewById<TextView>(Resource.Id.serialNumberTextView).Text = AppResources.SerialNumber;
            view.FindViewById<TextView>(Resource.Id.hardwareTextView).Text = AppResources.Hardware;
            view.FindViewById<TextView>(Resource.Id.firmwareTextView).Text = AppResources.Firmware;
            view.FindViewById<TextView>(Resource.Id.dateTextView).Text = AppResources.Date;
            view.FindViewById<TextView>(Resource.Id.timeTextView).Text = AppResources.Time;
            view.FindViewById<TextView>(Resource.Id.serverTextView).Text = AppResources.Server;
            view.FindViewById<TextView>(Resource.Id.acTextView).Text = AppResources.AC;
            view.FindViewById<TextView>(Resource.Id.batteryTextView).Text = AppResources.Battery;
            view.FindViewById<TextView>(Resource.Id.signalTextView).Text = AppResources.Signal;
            view.FindViewById<TextView>(Resource.Id.pstnTextView).Text = AppResources.MonitorEventState_PSTN;
        }
    }
}
