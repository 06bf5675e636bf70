/*
 * Tab-page fragment that shows the devices of the control panel as three flexbox lists: zones,
 * wired outputs and partitions. It works like the landscape devices fragment but uses the typed
 * ViewModel of its base class instead of a cast. OnCreateView sets the labels and then builds each
 * list. Each list gets an adapter bound to one view-model collection and a click handler. A click
 * looks the item up by position in that same collection and opens a dialog fragment whose view
 * model is that item.
 */
using System.Linq;
using Android.Flexbox;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views.AndroidViews.ControlPanel;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Shown as a page of the view pager and tab layout in the activity hosting
    /// ControlPanelViewModel.
    /// </summary>
    [MvxTabLayoutPresentation(ViewPagerResourceId = Resource.Id.viewPager, TabLayoutResourceId = Resource.Id.tabLayout,
                              ActivityHostViewModelType = typeof(ControlPanelViewModel))]
    public class ControlPanelDevicesView : BaseFragment<ControlPanelDevicesViewModel>
    {
        protected override int FragmentId => Resource.Layout.control_panel_devices;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitLocale(view);
            // Runs after the labels; it needs ViewModel to be set, because each adapter takes its
            // collection from it.
            InitGroups(view);
            return view;
        }

        private void InitGroups(View view)
        {
            // A single divider decoration is added to all three lists.
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(Activity);
            
            var zonesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.zonesRecyclerView);
            zonesRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            // Zone items flow in rows and stretch to the height of their row.
            var flexLayoutManagerZones = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                AlignItems = AlignItems.Stretch
            };
            // With nested scrolling off, the list does not scroll on its own inside its parent.
            zonesRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.zonesRecyclerView).SetLayoutManager(flexLayoutManagerZones);
            var devicesAdapter = new ControlPanelDevicesAdapter(zonesRecyclerView);
            // The adapter is given the Zones collection and the click subscription before
            // SetAdapter attaches it.
            devicesAdapter.ChangeCollection(ViewModel.Zones);
            devicesAdapter.ItemClick += ZoneClick;
            zonesRecyclerView.SetAdapter(devicesAdapter);

            var outputRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.outputRecyclerView);
            outputRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            // Outputs pack their items at the start of each row instead of stretching them.
            var flexLayoutManagerOutput = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.FlexStart
            };
            outputRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.outputRecyclerView).SetLayoutManager(flexLayoutManagerOutput);
            var outputsAdapter = new ControlPanelOutputsAdapter(outputRecyclerView);
            outputsAdapter.ChangeCollection(ViewModel.Outputs);
            outputsAdapter.ItemClick += OutputClick;
            outputRecyclerView.SetAdapter(outputsAdapter);

            var partitionRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.partitionsRecyclerView);
            partitionRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            // Partitions use the same start-packed row layout as outputs.
            var flexLayoutManagerPartition = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.FlexStart
            };
            partitionRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.partitionsRecyclerView).SetLayoutManager(flexLayoutManagerPartition);
            var partitionAdapter = new ControlPanelPartitionsAdapter(partitionRecyclerView);
            partitionAdapter.ChangeCollection(ViewModel.Partitions);
            partitionAdapter.ItemClick += PartitionClick;
            partitionRecyclerView.SetAdapter(partitionAdapter);
        }

        private void PartitionClick(object sender, int position)
        {
            // Position comes from the adapter; ElementAt throws when it is at or past the count of
            // Partitions, so only a null element reaches the early return.
            MonitorPartitionItem partitionItem = ViewModel.Partitions.ElementAt(position);

            if (partitionItem == null)
            {
                return;
            }

            // Each click creates a fresh dialog bound to the clicked partition and shows it under
            // the shared "dialog" tag.
            var dialogFragment = new ControlPanelPartitionDialogView {ViewModel = partitionItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }
        
        private void OutputClick(object sender, int position)
        {
            MonitorOutputItem outputItem = ViewModel.Outputs.ElementAt(position);

            if (outputItem == null)
            {
                return;
            }

            var dialogFragment = new ControlPanelOutputDialogView {ViewModel = outputItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }

        private void ZoneClick(object sender, int position)
        {
            // For example, a click on position 0 opens the zone dialog for the first element of
            // Zones.
            MonitorDeviceItem deviceItem = ViewModel.Zones.ElementAt(position);

            if (deviceItem == null)
            {
                return;
            }
            
            var dialogFragment = new ControlPanelZoneDialogView {ViewModel = deviceItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }

        private void InitLocale(View view)
        {
            // Labels are filled from the Resource string class, overriding whatever text the
            // layout holds.
            view.FindViewById<TextView>(Resource.Id.controlPanelDevicesWithZonesLabel).Text = Application.Core.Resources.Resource.DevicesWithZones;
            view.FindViewById<TextView>(Resource.Id.controlPanelWiredOutputsLabel).Text = Application.Core.Resources.Resource.WiredOutputs;
            view.FindViewById<TextView>(Resource.Id.controlPanelPartitionsLabel).Text = Application.Core.Resources.Resource.Partitions;
        }
    }
}
