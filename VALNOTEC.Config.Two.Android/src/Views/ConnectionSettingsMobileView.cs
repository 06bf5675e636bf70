/*
 * Lists the configured connections in a RecyclerView with sticky headers and dividers. The toolbar
 * switches from its standard buttons to a selection bar when the adapter runs its selecting
 * callback. The adapter's collection is reloaded from ViewModel.ConnectionsGroup whenever that
 * group or SelectedIndex changes. The selection bar's buttons call
 * RemoveConnectionsFromSelectingButtons to delete the chosen items. Configuration is saved when
 * the activity stops, and OnDestroy detaches the view-model handler and the selection-button
 * handlers that InitGroups attached.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Application.Core.Models;
using Application.Core.Resources;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ConnectionSettingsMobileView", Theme = "@style/Theme")]
    public class ConnectionSettingsMobileView : MvxAppCompatActivity<ConnectionSettingsAndroidViewModel>
    {
        private System.ComponentModel.PropertyChangedEventHandler _viewModelOnPropertyChanged;
        /// <summary>
        /// The two toolbar layouts that the selecting callback in InitGroups sets to Visible and
        /// Gone respectively.
        /// </summary>
        private View _selectingButtonsLayout;
        private View _standardButtons;
        /// <summary>
        /// View and handler pairs returned by Functions.InitBasicGroupSelectingButtons, kept so
        /// OnDestroy can hand them back for detaching.
        /// </summary>
        private ICollection<(View, EventHandler)> _connectionsGroupEvents;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.ConnectionSettingsMobileView);
            // Both toolbar layouts are looked up before InitGroups. The selecting callback reads
            // these fields when it fires, so it finds them set.
            _selectingButtonsLayout = this.FindViewById(Resource.Id.selectingButtonsLayout);
            _standardButtons = this.FindViewById(Resource.Id.smallToolbarButtonsLayout);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar(toolbar);

            this.SupportActionBar.Title = ViewModel.Title;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            androidApplicationContext.CurrentActivity = this;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }

        private void InitGroups()
        {
            var recycleView = (RecyclerView)this.FindViewById(Resource.Id.connectionTypes);
            // Passed to the adapter and run when selection starts. The selection bar becomes
            // visible and the standard buttons are set to Gone, so they take no space in the
            // layout.
            Action<RecyclerView> selectingFunction = (recyclerView =>
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            });
            var adapter = new ConnectionsAdapter(ViewModel, recycleView, selectingFunction);
            // The adapter is filled before it is attached, so the first layout pass already has
            // the connections.
            adapter.ChangeCollection(ViewModel.ConnectionsGroup);
            recycleView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            recycleView.SetLayoutManager(layoutManager);
            // The sticky header decoration is built on the same adapter, so headers come from the
            // same collection the adapter holds.
            var headersDecor = new StickyHeaderDecoration(adapter);
            recycleView.AddItemDecoration(headersDecor);
            var itemDecoration = new Decorators.DividerItemDecoration(this);
            recycleView.AddItemDecoration(itemDecoration);
            // Both ConnectionsGroup and SelectedIndex trigger a full reload of the collection, so
            // a change of selection redraws the whole list rather than single rows.
            _viewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == "ConnectionsGroup")
                {
                    adapter.ChangeCollection(ViewModel.ConnectionsGroup);
                }
                if (args.PropertyName == "SelectedIndex")
                {
                    adapter.ChangeCollection(ViewModel.ConnectionsGroup);
                }
            };
            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;

            var view = this.FindViewById(Resource.Id.selectingButtonsLayout);
            _connectionsGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, view, RemoveConnectionsFromSelectingButtons);
        }
        /// <summary>
        /// Target for the selection bar's action. The items object is passed unchanged to
        /// RemoveConnectionsCommand.
        /// </summary>
        private void RemoveConnectionsFromSelectingButtons(object items)
        {
            ViewModel.RemoveConnectionsCommand(items);
        }
        private void InitLocale()
        {
            ((TextView)this.FindViewById(Resource.Id.smallToolbarLargeButtonLabel)).Text = Application.Core.Resources.Resource.Connections;
            ((TextView)this.FindViewById(Resource.Id.secondToolbarButtonLabel)).Text = Application.Core.Resources.Resource.EmptyList;
                Functions.ChangeTooltipText(this.FindViewById(Resource.Id.addConnection), Application.Core.Resources.Resource.Add);
        }

        protected override void OnStop()
        {
            // Writes the configuration each time the screen stops, before the base call.
            ViewModel.SaveConfigurationCommand();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            // Removes the exact delegate stored in InitGroups, then releases the selection-button
            // handlers recorded at setup.
            base.OnDestroy();
            ViewModel.PropertyChanged -= _viewModelOnPropertyChanged;
            Functions.OnDestroyBasicGroupSelectingButtons(_connectionsGroupEvents);
        }
    }
}
