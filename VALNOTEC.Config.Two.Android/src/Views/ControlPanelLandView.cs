/*
 * Landscape activity for the control panel that shows devices, event log and status side by side
 * in three frames. OnCreate applies the theme, sets the layout, and fills the frames with
 * fragments. Each fragment gets the matching child view model of ControlPanelViewModel. It then
 * sets up the toolbar and keeps the screen on while the view model reports a started connection.
 * On resume it registers itself as the current activity. On destroy it stops a running connection
 * and clears the keep-on flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Services;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;
using VALNOTEC.Config.Two.Android.Views.AndroidViews.ControlPanel;
using VALNOTEC.Config.Two.Core.ViewModels;
using SyviZo.FastScrollRecyclerViewLib;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ControlPanelLandView", Theme = "@style/Theme")]
    public class ControlPanelLandView : MvxAppCompatActivity
    {
        private ControlPanelViewModel _controlPanelViewModel =>
            ViewModel as ControlPanelViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate and SetContentView, because an Android theme must be in
            // place before views are inflated.
            Utils.Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                ;
            }

            SetContentView(Resource.Layout.control_panel_land);
            // Must follow SetContentView, since the frames it fills exist only once the layout is
            // set; it also needs the view model to be set already.
            AddFragments();
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.controlPanelToolBar);
            SetSupportActionBar(toolbar);
            // The toolbar becomes the action bar so the title and the Up button below apply to it.
            SupportActionBar.Title = _controlPanelViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Only IsConnectionStarted changes are handled: true adds KeepScreenOn to the window,
            // and false clears it.
            _controlPanelViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(ControlPanelViewModel.IsConnectionStarted))
                {
                    if (_controlPanelViewModel.IsConnectionStarted)
                    {
                        Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                    }
                    else
                    {
                        Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    }
                }
            };

            InitLocale();
        }

        private void InitLocale()
        {
            FindViewById<Button>(Resource.Id.controlPanelStartMonitoringButton).Text = Application.Core.Resources.Resource.MonitorStart;
            FindViewById<Button>(Resource.Id.controlPanelStopMonitoringButton).Text = Application.Core.Resources.Resource.Stop;
        }

        private void AddFragments()
        {
            var statusFragment = new ControlPanelStatusLandView {ViewModel = _controlPanelViewModel.StatusViewModel};
            // The log view model is cast to its Android subtype, which the log fragment expects;
            // any other type throws InvalidCastException here.
            var logFragment = new ControlPanelLogLandView {ViewModel = (ControlPanelLogAndroidViewModel)_controlPanelViewModel.LogViewModel};
            var deviceFragment = new ControlPanelDevicesLandView {ViewModel = _controlPanelViewModel.DevicesViewModel};
            
            // A single transaction replaces all three frames at once; Commit schedules it, so the
            // fragments create their views afterwards.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.controlPanelDevicesContentFrame, deviceFragment)
                .Replace(Resource.Id.controlPanelEventsContentFrame, logFragment)
                .Replace(Resource.Id.controlPanelStatusContentFrame, statusFragment)
                .Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registered on every resume, so code that asks the application context for the
            // current activity gets this one after returning to it.
            MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Up button closes the activity; the base handler still runs afterwards.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // A connection still running when the activity is destroyed is stopped, and the
            // keep-on flag is cleared along with it.
            if (_controlPanelViewModel.IsConnectionStarted)
            {
                _controlPanelViewModel.StopConnectionCommand();
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }
    }
}
