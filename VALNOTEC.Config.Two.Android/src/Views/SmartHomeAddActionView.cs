/*
 * Shows a screen where the user picks a smart device and sees the list of actions already added.
 * OnCreate sets the theme and layout, then builds two RecyclerView lists. Tapping an item in the
 * devices list passes that device to the view model's SetContent. Selecting items in the
 * added-actions list reveals a bar of selection buttons that remove the chosen actions. Each list
 * is refilled when the view model raises PropertyChanged for SmartDeviceViewModels or
 * AddedActions. The toolbar menu sends Home to CloseCommand and the add item to SaveCommand.
 */
using Android.App;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// MvvmCross presents this as a full activity, and the generic base supplies the typed
    /// ViewModel that every method below reads.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "SmartHomeAddActionView", Theme = "@style/Theme")]
    public class SmartHomeAddActionView : MvxAppCompatActivity<SmartHomeAddActionViewModel>
    {
        /// <summary>
        /// Kept in a field so that OnDestroy can remove this same delegate instance from
        /// ViewModel.PropertyChanged, because a newly written lambda would not match it.
        /// </summary>
        private PropertyChangedEventHandler _viewModelDevicesChangedEventHandler;

        /// <summary>
        /// View and handler pairs returned by Functions.InitBasicGroupSelectingButtons, handed back
        /// to Functions.OnDestroyBasicGroupSelectingButtons in OnDestroy.
        /// </summary>
        private ICollection<(global::Android.Views.View, EventHandler)> _actionGroupEvents;
        /// <summary>
        /// Bar of selection buttons, hidden until an item in the actions list is selected.
        /// </summary>
        private global::Android.Views.View _actionSelectingButtonsLayout;
        private RecyclerView _actionGroup;
        private SmartHomeActionAdapter _actionAdapter;
        private PropertyChangedEventHandler _actionChangedEventHandler;
        
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView so that views inflated
            // from the layout use it.
            Functions.SetTheme(this);
            // Any exception thrown by the base setup is swallowed, and the remaining steps run
            // anyway.
            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignore
            }
            
            // The layout must be in place before InitGroups and InitLocal, because both look up
            // their views by id in it.
            SetContentView(Resource.Layout.smarthome_addaction_view);

            InitGroups();

            InitLocal();
            
            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // The toolbar title comes from the view model rather than from the activity label.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocal()
        {
            FindViewById<TextView>(Resource.Id.emptyActionDevices).Text = global::Application.Core.Resources.Resource.EmptyList;
            FindViewById<TextView>(Resource.Id.emptyActionList).Text = global::Application.Core.Resources.Resource.EmptyList;
            FindViewById<TextView>(Resource.Id.actionDevicesText).Text = global::Application.Core.Resources.Resource.Device;
            FindViewById<TextView>(Resource.Id.actionText).Text = global::Application.Core.Resources.Resource.AddedActions;
        }

        private void InitGroups()
        {
            // One decoration instance is shared by both lists.
            var dividerItemDecoration = new DividerItemDecoration(this);
            InitDevicesGroup(dividerItemDecoration);
            InitActionsGroup(dividerItemDecoration);
        }

        private void InitDevicesGroup(DividerItemDecoration dividerItemDecoration)
        {
            var devicesGroup = FindViewById<RecyclerView>(Resource.Id.actionDevicesGroup);

            var adapter = new SmartDevicesAdapter(this, (e) =>
            {
                // The item is cast with as, so an item that is not a SmartDeviceObservable reaches
                // SetContent as null.
                ViewModel.SetContent(e as SmartDeviceObservable);
            }, devicesGroup, null);
            // The adapter receives the SmartDevice of each device view model, in the same order,
            // so three view models give three rows.
            adapter.ChangeCollection(ViewModel.SmartDeviceViewModels.Select(d => d.SmartDevice));
            
            devicesGroup.AddItemDecoration(dividerItemDecoration);
            devicesGroup.SetAdapter(adapter);

            // Auto-measure is turned on for the devices list only, while the actions list keeps
            // the default layout manager settings.
            var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };
            
            devicesGroup.SetLayoutManager(layoutManager);
            _viewModelDevicesChangedEventHandler = (sender, args) =>
            {
                // Only a notification that names SmartDeviceViewModels refills the adapter, and
                // every other property name is ignored.
                if (args.PropertyName == nameof(ViewModel.SmartDeviceViewModels))
                {
                    adapter.ChangeCollection(ViewModel.SmartDeviceViewModels.Select(d => d.SmartDevice));
                }
            };
            ViewModel.PropertyChanged += _viewModelDevicesChangedEventHandler;
        }
        
        private void InitActionsGroup(DividerItemDecoration dividerItemDecoration)
        {
            var addActionButton = FindViewById<global::Android.Views.View>(Resource.Id.addActionButton);
            _actionSelectingButtonsLayout = FindViewById(Resource.Id.selectingButtons);
            _actionGroup = FindViewById<RecyclerView>(Resource.Id.actionGroup);
            Action<RecyclerView> selectAction = (recyclerView) =>
            {
                // Selecting an item only reveals the selection buttons; there is no separate
                // standard bar to hide on this screen.
                _actionSelectingButtonsLayout.Visibility = ViewStates.Visible;
            };

            _actionAdapter = new SmartHomeActionAdapter(_actionGroup, selectAction);
            
            _actionAdapter.ChangeCollection(ViewModel.AddedActions);
            _actionGroup.AddItemDecoration(dividerItemDecoration);
            _actionGroup.SetAdapter(_actionAdapter);
            
            var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            
            _actionGroup.SetLayoutManager(layoutManager);
            _actionChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.AddedActions))
                {
                    // The adapter is given the current AddedActions each time the view model
                    // reports that property as changed.
                    _actionAdapter.ChangeCollection(ViewModel.AddedActions);
                }
            };
            ViewModel.PropertyChanged += _actionChangedEventHandler;
            // The add-action button view is passed in as the place for the selection wiring, and
            // the callback forwards the chosen SmartHomeActionObservable items to
            // RemoveAddedActionsCommand.
            _actionGroupEvents = Functions.InitBasicGroupSelectingButtons<SmartHomeActionObservable>(_actionAdapter, addActionButton, async items =>
            {
                ViewModel.RemoveAddedActionsCommand(items);
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // Each time the activity comes to the foreground, it registers itself as the current
            // activity in the shared application context.
            Mvx.IoCProvider.Resolve<ApplicationContext.IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.smarthomeaddaction_menu, menu);

            // The menu is inflated first so that Functions.InitMenu and the title change below can
            // find its items.
            Functions.InitMenu(Resources, Theme, menu, PackageName);

            menu
                .FindItem(Resource.Id.add)
                .SetTitle(global::Application.Core.Resources.Resource.Add);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            // The two checks are independent, and the base handler still runs for every item,
            // including Home and add.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand();
            }
            if (item.ItemId == Resource.Id.add)
            {
                ViewModel.SaveCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            // After the base teardown, the device-list handler is detached and the stored
            // selection-button events are released.
            base.OnDestroy();
            ViewModel.PropertyChanged -= _viewModelDevicesChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_actionGroupEvents);
        }
    }
}
