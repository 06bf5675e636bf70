/*
 * Shows the trigger editor as an activity with three sections: control-panel events, smart-device
 * states and timetables. OnCreate inflates the layout, builds the toolbar, sets localized texts,
 * then fills the groups and header icons. The device and timetable lists are RecyclerViews whose
 * adapters are reloaded whenever the view model raises PropertyChanged for the matching property.
 * Up, back and the add menu item route to the view model, with CloseCommand waited on
 * synchronously. The two PropertyChanged handlers are kept in fields so OnDestroy can detach them
 * from the view model.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Application.Core.Resources;
using Application.Core.MvvmApp.Services;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.Adapters.Timetable;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Widget;
using System.Collections.Generic;
using System.ComponentModel;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(SmartHomeEditTriggersView), Theme = "@style/Theme")]
    public class SmartHomeEditTriggersView : MvxAppCompatActivity<SmartHomeEditTriggersViewModel>
    {
        /// <summary>
        /// Resolved once in the constructor, before OnCreate, so the IoC container has to be set up
        /// before Android creates this activity.
        /// </summary>
        private readonly IColorService _colorService;

        public SmartHomeEditTriggersView()
        {
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate and SetContentView so the theme is in place when the views
            // inflate.
            this.SetTheme();

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored
            }

            // Every FindViewById call below depends on this layout, so it has to come first.
            SetContentView(Resource.Layout.activity_smart_home_edit_triggers);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();

            InitButtons();
        }

        protected override void OnResume()
        {
            base.OnResume();

            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        private void InitButtons()
        {
            // Header icons come in add/edit pairs that share one SVG name. The add variant uses
            // the primary colour and the edit variant uses the selected-item colour.
            var buttonColor = _colorService.GetColorString("PrimaryHueMidBrush");
            var buttonSelectedColor = _colorService.GetColorString("ListItemIconForeground");
            const int size = 50;

            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.control_panel_events_header_add), "CalendarText",
                buttonColor, size);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.control_panel_events_header_edit), "CalendarText",
                buttonSelectedColor, size);

            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.timetables_header_add), "TimeTable",
                buttonColor, size);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.timetables_header_edit), "TimeTable",
                buttonSelectedColor, size);

            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.state_of_smart_devices_header_add), "HomeAutomation",
                buttonColor, size);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.state_of_smart_devices_header_edit), "HomeAutomation",
                buttonSelectedColor, size);
        }

        private void InitGroups()
        {
            // The events group is built by the shared helper straight from the view model's item
            // list. It gets no change handler here, so it shows the items present at creation.
            Functions.InitGroup(this, ViewModel.EventsGroup.Items, Resource.Id.EventsGroup);

            InitSmartDevicesGroup();
            InitTimetablesGroup();
        }

        private ICollection<(View View, EventHandler OnClickEvent)> _timetablesGroupEvents;
        private View _timetableSelectingButtonsLayout;
        private View _timetableStandardButtons;

        private PropertyChangedEventHandler _timetablesChangedEventHandler;
        private void InitTimetablesGroup()
        {
            var timetableGroup = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.group_timetables);
            _timetableSelectingButtonsLayout = FindViewById(Resource.Id.selecting_buttons_layout);
            _timetableStandardButtons = FindViewById(Resource.Id.standard_buttons_layout);

            // Called by the adapter on a long press. It shows the selection buttons and hides the
            // standard ones, switching the section into selection mode.
            void InitActionLongClickAction(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
            {
                _timetableSelectingButtonsLayout.Visibility = ViewStates.Visible;
                _timetableStandardButtons.Visibility = ViewStates.Gone;
            }

            var adapter = new TimetableAdapter(this, timetableGroup,
                InitActionLongClickAction);

            // Loads the current list before the adapter is attached; later replacements arrive
            // through the handler below.
            adapter.ChangeCollection(ViewModel.TimetableViewModels);
            timetableGroup.SetAdapter(adapter);

            // AutoMeasureEnabled lets the list measure itself to the height of its content.
            var timetableLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this)
            {
                AutoMeasureEnabled = true
            };
            timetableGroup.SetLayoutManager(timetableLayoutManager);

            // Reacts only when the TimetableViewModels property itself is replaced; other property
            // changes on the view model are passed over.
            _timetablesChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.TimetableViewModels))
                {
                    adapter.ChangeCollection(ViewModel.TimetableViewModels);
                }
            };

            // Kept in a field so OnDestroy can unsubscribe it. While subscribed, the view model
            // holds this closure and, through it, the activity and its adapter.
            ViewModel.PropertyChanged += _timetablesChangedEventHandler;
        }

        private ICollection<(View View, EventHandler OnClickEvent)> _smartDevicesGroupEvents;
        private PropertyChangedEventHandler _smartDevicesChangedEventHandler;
        private void InitSmartDevicesGroup()
        {
            var dividerItemDecoration = new DividerItemDecoration(this);

            var smartDevicesGroup = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.group_state_of_smart_devices);

            var adapter = new SmartDevicesAdapter(this, null, smartDevicesGroup, null);
            adapter.ChangeCollection(ViewModel.SmartDevices);

            smartDevicesGroup.AddItemDecoration(dividerItemDecoration);
            smartDevicesGroup.SetAdapter(adapter);

            var smartDevicesLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this)
            {
                AutoMeasureEnabled = true
            };
            smartDevicesGroup.SetLayoutManager(smartDevicesLayoutManager);
            // Same pattern as the timetables: the adapter reloads only when SmartDevices is
            // replaced.
            _smartDevicesChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.SmartDevices))
                {
                    adapter.ChangeCollection(ViewModel.SmartDevices);
                }
            };

            ViewModel.PropertyChanged += _smartDevicesChangedEventHandler;
        }
        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.state_of_smart_devices_header_operations_name).Text =
                Application.Core.Resources.Resource.StateOfSmartDevices;
            FindViewById<TextView>(Resource.Id.state_of_smart_devices_header_edit_operations_name).Text =
                Application.Core.Resources.Resource.StateOfSmartDevices;

            FindViewById<TextView>(Resource.Id.control_panel_events_header_operations_name).Text =
                Application.Core.Resources.Resource.ControlPanelEvents;
            FindViewById<TextView>(Resource.Id.control_panel_events_header_edit_operations_name).Text =
                Application.Core.Resources.Resource.ControlPanelEvents;

            FindViewById<TextView>(Resource.Id.timetables_header).Text = Application.Core.Resources.Resource.Timetables;
            FindViewById<TextView>(Resource.Id.timetables_header_operations_name).Text = Application.Core.Resources.Resource.Timetables;

            FindViewById<TextView>(Resource.Id.empty_timetables).Text = Application.Core.Resources.Resource.EmptyList;
            FindViewById<TextView>(Resource.Id.empty_smart_devices).Text = Application.Core.Resources.Resource.EmptyList;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.edit_triggers, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);

            // The add item's title is set at runtime from the shared resource strings.
            menu.FindItem(Resource.Id.action_edit_triggers_add).SetTitle(Application.Core.Resources.Resource.Add);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Waits synchronously for CloseCommand to finish before the base handler runs.
                ViewModel.CloseCommand(null).Wait();
            }

            // Checked separately from Home. Because the ids differ, at most one of the two
            // branches runs for a given item.
            if (item.ItemId == Resource.Id.action_edit_triggers_add)
            {
                ViewModel.SaveCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Does not call base, so back goes only through the view model's close logic instead of
        /// finishing the activity directly.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CloseCommand(null).Wait();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Detaches both handlers registered in InitSmartDevicesGroup and InitTimetablesGroup.
            ViewModel.PropertyChanged -= _smartDevicesChangedEventHandler;
            ViewModel.PropertyChanged -= _timetablesChangedEventHandler;

            Functions.OnDestroyBasicGroupSelectingButtons(_smartDevicesGroupEvents);
            Functions.OnDestroyBasicGroupSelectingButtons(_timetablesGroupEvents);
        }
    }
}
