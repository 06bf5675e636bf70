/*
 * Hosts the control panel screen for ControlPanelViewModel, showing its status, devices and log
 * views either as fragments side by side in landscape or as tabs in portrait. OnCreate builds the
 * toolbar, picks the layout path by orientation and subscribes a handler that turns the
 * keep-screen-on window flag on or off with the view model's IsConnectionStarted. OnResume marks
 * the activity as current in the app context and labels the tabs. OnDestroy detaches the handler
 * and, when the activity is really closing rather than being recreated, stops a running
 * connection.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;

using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;

using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;

using Google.Android.Material.Tabs;

using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;

using CoreResource = Application.Core.Resources.Resource;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [global::Android.App.ActivityAttribute(Label = nameof(ControlPanelView), Theme = "@style/Theme")]
    public class ControlPanelView : BaseActivity<ControlPanelViewModel>
    {
        /// <summary>
        /// OnResume calls GetTabAt with each of these indexes, so the portrait tab layout must hold
        /// at least three tabs in this order.
        /// </summary>
        private static readonly int StatusPageIndex = 0;
        private static readonly int DevicesPageIndex = 1;
        private static readonly int LogPageIndex = 2;

        /// <summary>
        /// Assigned only on the portrait path, so it stays null in landscape; OnResume reads it
        /// only under the portrait check.
        /// </summary>
        private TabLayout _tabLayout;

        /// <summary>
        /// Kept in a field so OnDestroy can remove the same delegate instance that was added; a
        /// newly written lambda would not match it.
        /// </summary>
        private PropertyChangedEventHandler _propertyChangedHandler;

        protected override void OnCreate(Bundle bundle)
        {
            // Called before base.OnCreate and SetContentView so the views inflated afterwards use
            // the chosen theme.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            
            SetContentView(Resource.Layout.control_panel_view);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            // ViewModel is read from here on, so it must already be set once base.OnCreate
            // returns.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // In landscape the three child views are placed directly as fragments. In portrait the
            // view model is asked to show its initial child view models.
            if (Resources.Configuration.Orientation == global::Android.Content.Res.Orientation.Landscape)
            {
                AddFragments();
            }
            else
            {
                _tabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);

                // The command runs on a fresh start, with no saved bundle, or when a restored
                // activity has no tabs; otherwise restored tabs are kept and the command is not
                // repeated.
                if (bundle == null || _tabLayout.TabCount == 0)
                {
                    ViewModel.ShowInitialViewModelsCommand.Execute();
                }
            }

            // The screen stays on only while a connection runs. The handler is removed when this
            // activity is destroyed.
            _propertyChangedHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ControlPanelViewModel.IsConnectionStarted))
                {
                    if (ViewModel.IsConnectionStarted)
                    {
                        Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                    }
                    else
                    {
                        Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    }
                }
            };
            ViewModel.PropertyChanged += _propertyChangedHandler;

            // The handler reacts only to later changes, so a connection that is already running
            // when the activity is created, for example after a rotation, needs the flag set here.
            if (ViewModel.IsConnectionStarted)
            {
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }

            InitLocale();
        }

        /// <summary>
        /// Button captions come from the shared CoreResource strings at runtime rather than from
        /// the layout.
        /// </summary>
        private void InitLocale()
        {
            FindViewById<Button>(Resource.Id.start_monitor_button).Text = CoreResource.MonitorStart;
            FindViewById<Button>(Resource.Id.stop_button).Text = CoreResource.Stop;
        }

        private void AddFragments()
        {
            // Each fragment gets its child view model straight from the parent. The log view model
            // is cast to the Android type, so LogViewModel must hold a
            // ControlPanelLogAndroidViewModel or the cast throws InvalidCastException.
            var controlPanelStatusView = new ControlPanelStatusView { ViewModel = ViewModel.StatusViewModel };
            var controlPanelLogView = new ControlPanelLogView { ViewModel = (ControlPanelLogAndroidViewModel)ViewModel.LogViewModel };
            var controlPanelDevicesView = new ControlPanelDevicesView { ViewModel = ViewModel.DevicesViewModel };

            // Replace rather than Add, so when the activity is recreated, any fragment restored
            // into a container is swapped out instead of a second copy being stacked on it.
            SupportFragmentManager.BeginTransaction()
                                  .Replace(Resource.Id.devices_fragment_container, controlPanelDevicesView)
                                  .Replace(Resource.Id.log_fragment_container, controlPanelLogView)
                                  .Replace(Resource.Id.status_fragment_container, controlPanelStatusView)
                                  .Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every return to the foreground, so code that resolves the app context
            // reaches the visible screen.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;

            if (Resources.Configuration.Orientation == global::Android.Content.Res.Orientation.Portrait)
            {
                _tabLayout.GetTabAt(StatusPageIndex).SetText(CoreResource.Status);
                _tabLayout.GetTabAt(DevicesPageIndex).SetText(CoreResource.Devices);
                _tabLayout.GetTabAt(LogPageIndex).SetText(CoreResource.Log);
            }
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // After Finish, IsChangingConfigurations is false, so OnDestroy stops any running
                // connection.
                Finish();
            }
            
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ViewModel.PropertyChanged -= _propertyChangedHandler;

            // IsChangingConfigurations is true while the activity is being recreated, for example
            // on rotation. The connection then keeps running and the new instance sets the flag
            // again; only a real close stops it and clears the flag.
            if (!IsChangingConfigurations && ViewModel.IsConnectionStarted)
            {
                ViewModel.StopConnectionCommand();

                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }
    }
}
