/*
 * A label-only status fragment shown inside ControlPanelLandView's menuDainamicLayout container.
 * It uses the same controlPanelStatusView layout as ControlPanelStatusView but has no typed view
 * model. After the base call returns the view, InitLocale fills each caption from the shared
 * AppResources strings.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Core.ViewModels;
using AppResources = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(
        typeof(ControlPanelLandView),
        Resource.Id.menuDainamicLayout,
        false
    )]
    public class ControlPanelStatusLandView : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.controlPanelStatusView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);

            return view;
        }

        /// <summary>
        /// Each id must exist in controlPanelStatusView, or setting Text on the null lookup result
        /// throws. The pstn caption reuses the MonitorEventState_PSTN string rather than a label of
        /// its own. All captions are set once per view creation.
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
