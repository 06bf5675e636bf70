/*
 * Fragment that shows the devices of the landscape control panel activity as three flexbox lists:
 * zones, wired outputs and partitions. Each list is bound to the matching collection of the
 * devices view model. OnCreateView sets the section labels first and then builds the lists. Each
 * adapter raises ItemClick with a position, and the matching handler reads the element at that
 * position from the same collection and opens a dialog fragment that uses the element as its view
 * model. The view model is reached by casting the untyped ViewModel, so it must be set before the
 * view is created; the hosting activity sets it when it constructs this fragment.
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
    /// Places the fragment in the devices content frame of the landscape activity, which also puts
    /// it there itself in its own fragment transaction.
    /// </summary>
    [MvxFragmentPresentation(typeof(ControlPanelLandView), Resource.Id.controlPanelDevicesContentFrame, false)]
    public class ControlPanelDevicesLandView : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.control_panel_devices;

        /// <summary>
        /// Yields null when ViewModel is not a ControlPanelDevicesViewModel; InitGroups and the
        /// click handlers would then throw a NullReferenceException.
        /// </summary>
        private ControlPanelDevicesViewModel _controlPanelDevicesViewModel =>
            ViewModel as ControlPanelDevicesViewModel;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitLocale(view);
            // InitGroups reads the view model's collections, so it runs on the view returned by
            // the base call, after the labels are set.
            InitGroups(view);
            return view;
        }

        private void InitGroups(View view)
        {
            // One decoration instance is shared by all three lists.
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(Activity);
            
            var zonesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.zonesRecyclerView);
            zonesRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            // Zones are laid out in rows, and AlignItems.Stretch makes each item fill the height
            // of its row.
            var flexLayoutManagerZones = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                AlignItems = AlignItems.Stretch
            };
            // Nested scrolling is turned off so this list does not run its own nested scroll
            // together with its parent.
            zonesRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.zonesRecyclerView).SetLayoutManager(flexLayoutManagerZones);
            var devicesAdapter = new ControlPanelDevicesAdapter(zonesRecyclerView);
            // The collection and the click handler are set on the adapter before it is attached to
            // the list.
            devicesAdapter.ChangeCollection(_controlPanelDevicesViewModel.Zones);
            devicesAdapter.ItemClick += ZoneClick;
            zonesRecyclerView.SetAdapter(devicesAdapter);

            var outputRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.outputRecyclerView);
            outputRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            // Outputs and partitions differ from zones: items are packed toward the start of each
            // row (JustifyContent.FlexStart) rather than stretched in height.
            var flexLayoutManagerOutput = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.FlexStart
            };
            outputRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.outputRecyclerView).SetLayoutManager(flexLayoutManagerOutput);
            var outputsAdapter = new ControlPanelOutputsAdapter(outputRecyclerView);
            outputsAdapter.ChangeCollection(_controlPanelDevicesViewModel.Outputs);
            outputsAdapter.ItemClick += OutputClick;
            outputRecyclerView.SetAdapter(outputsAdapter);

            var partitionRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.partitionsRecyclerView);
            partitionRecyclerView.AddItemDecoration(dividerItemDecoration);
            
            var flexLayoutManagerPartition = new FlexboxLayoutManager(Context)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.FlexStart
            };
            partitionRecyclerView.NestedScrollingEnabled = false;
            view.FindViewById<RecyclerView>(Resource.Id.partitionsRecyclerView).SetLayoutManager(flexLayoutManagerPartition);
            var partitionAdapter = new ControlPanelPartitionsAdapter(partitionRecyclerView);
            partitionAdapter.ChangeCollection(_controlPanelDevicesViewModel.Partitions);
            partitionAdapter.ItemClick += PartitionClick;
            partitionRecyclerView.SetAdapter(partitionAdapter);
        }

        private void PartitionClick(object sender, int position)
        {
            // ElementAt walks the collection to the clicked position; for example, position 2 of
            // three partitions gives the third one. A position past the end throws, and the null
            // check only covers a null element.
            MonitorPartitionItem partitionItem = _controlPanelDevicesViewModel.Partitions.ElementAt(position);

            if (partitionItem == null)
            {
                return;
            }

            // A new dialog is built on each click, and all three handlers show their dialogs under
            // the same "dialog" tag.
            var dialogFragment = new ControlPanelPartitionDialogView {ViewModel = partitionItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }
        
        private void OutputClick(object sender, int position)
        {
            MonitorOutputItem outputItem = _controlPanelDevicesViewModel.Outputs.ElementAt(position);

            if (outputItem == null)
            {
                return;
            }

            var dialogFragment = new ControlPanelOutputDialogView {ViewModel = outputItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }

        private void ZoneClick(object sender, int position)
        {
            MonitorDeviceItem deviceItem = _controlPanelDevicesViewModel.Zones.ElementAt(position);

            if (deviceItem == null)
            {
                return;
            }
            
            var dialogFragment = new ControlPanelZoneDialogView {ViewModel = deviceItem};
            dialogFragment.Show(Activity.SupportFragmentManager, "dialog");
        }

        private void InitLocale(View view)
        {
            // The three section titles come from the shared Resource string class rather than from
            // the layout.
            view.FindViewById<TextView>(Resource.Id.controlPanelDevicesWithZonesLabel).Text = Application.Core.Resources.Resource.DevicesWithZones;
            view.FindViewById<TextView>(Resource.Id.controlPanelWiredOutputsLabel).Text = Application.Core.Resources.Resource.WiredOutputs;
            view.FindViewById<TextView>(Resource.Id.controlPanelPartitionsLabel).Text = Application.Core.Resources.Resource.Partitions;
        }
    }
}
