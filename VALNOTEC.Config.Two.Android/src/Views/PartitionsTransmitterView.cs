/*
 * Shows a transmitter's partition list and, for a single partition, its options and its connected
 * wired inputs. PartitionsTransmitterView fills a vertical RecyclerView from PartitionViewModels
 * and swaps in the new collection whenever the view model reports that this property changed.
 * PartitionTransmitterBaseView holds the wiring for one partition. PartitionTransmitterLandView
 * drives it by calling InitLocale, then InitGroups when the view is created, and OnDestroy when it
 * is destroyed. Subscriptions kept in fields are handed back in the matching OnDestroy methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Application.Core.Resources;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions;
using VALNOTEC.Config.Two.Android.Decorators;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame)]
    public class PartitionsTransmitterView : BaseFragment<PartitionsTransmitterViewModel>
    {
        private RecyclerView _partitionsGroup;
        private ICollection<ValueTuple<View, EventHandler>> _partitionsGroupEvents;
        /// <summary>
        /// Stored so OnDestroy can detach the very same delegate instance; a newly written lambda
        /// would not match the one that was subscribed.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _viewModelChangedEventHandler;
        /// <summary>
        /// Built in InitGroups; OnResume relies on OnCreateView having run first.
        /// </summary>
        private PartitionsTransmitterAdapter _adapter;
        protected override int FragmentId => Resource.Layout.fragment_partitions_transmitter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            InitGroups(view);

            return view;
        }
        
        private void InitGroups(View view)
        {
            var horizontalDecoration = new Decorators.DividerItemDecoration(Activity);
            
            _partitionsGroup = view.FindViewById<RecyclerView>(Resource.Id.partitions);
            _adapter = new PartitionsTransmitterAdapter(ViewModel, _partitionsGroup);
            // The first fill uses Add; later replacements of the whole PartitionViewModels
            // property go through ChangeCollection in the handler below.
            _adapter.Add(ViewModel.PartitionViewModels);
            _partitionsGroup.AddItemDecoration(horizontalDecoration);
            _partitionsGroup.SetAdapter(_adapter);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _partitionsGroup.SetLayoutManager(layoutManager);
            _viewModelChangedEventHandler = (sender, args) =>
            {
                // Only notifications naming PartitionViewModels trigger a reload; every other
                // property change is ignored.
                if (args.PropertyName == nameof(ViewModel.PartitionViewModels))
                {
                    _adapter.ChangeCollection(ViewModel.PartitionViewModels);
                }
            };
            ViewModel.PropertyChanged += _viewModelChangedEventHandler;
        } 

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.empty_list_label).Text = Application.Core.Resources.Resource.EmptyList;
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.add_partition_button), Application.Core.Resources.Resource.Add);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the handler so the view model no longer calls back into this destroyed
            // fragment.
            ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_partitionsGroupEvents);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Rebinds every row each time the fragment resumes.
            _adapter.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Plain helper, not a fragment, that wires one partition's layout for a host that supplies the
    /// Activity and view. OnDestroy uses the pairs that InitGroups stores, so InitGroups must run
    /// first.
    /// </summary>
    public class PartitionTransmitterBaseView
    {
        private readonly PartitionTransmitterViewModel _partitionViewModel;
        private ICollection<ValueTuple<View, EventHandler>> _connectedDevicesGroupEvents;

        private View _selectingButtonsLayout;
        private View _standardButtons;

        public PartitionTransmitterBaseView(PartitionTransmitterViewModel partitionViewModel)
        {
            _partitionViewModel = partitionViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {
            // Both button bars are looked up before the adapter is built, because the callback
            // below changes their visibility.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.selecting_buttons_layout);
            _standardButtons = view.FindViewById(Resource.Id.standard_buttons);
            Functions.InitGroup(
                activity,
                view,
                _partitionViewModel.GeneralOptionsGroup, Resource.Id.GeneralOptionsGroup);
            
            var rootView = view.FindViewById(Resource.Id.root);
            // The list is built against the root element instead of the whole view, from a new
            // List<object> copy of ConnectedWiredInputs.
            var adapter = Functions.InitTransmitterInputsOutputsObservableGroup(
                activity, 
                rootView,
                _partitionViewModel.ConnectedWiredInputs.Cast<object>().ToList(),
                Resource.Id.available_devices,
                recyclerView =>
                {
                    // When the helper invokes this callback, the selecting-buttons bar appears and
                    // the standard buttons are set to Gone, so they take no space in the layout.
                    _selectingButtonsLayout.Visibility = ViewStates.Visible;
                    _standardButtons.Visibility = ViewStates.Gone;
                },
                false, _partitionViewModel);
            
            
            // Because the adapter holds a copy, it is refreshed only when PropertyChanged names
            // ConnectedWiredInputs, and a fresh copy is taken each time.
            _partitionViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(_partitionViewModel.ConnectedWiredInputs))
                {
                    adapter.ChangeCollection(_partitionViewModel.ConnectedWiredInputs.Cast<object>().ToList());
                }
            };
            
            // The returned view/handler pairs are kept for OnDestroy; the action passes the items
            // it receives to RemoveWiredInputsCommand.
            _connectedDevicesGroupEvents = Functions.InitBasicGroupSelectingButtons<object>(adapter,view, items =>
            {
                _partitionViewModel.RemoveWiredInputsCommand(items);
            });
        }

        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.available_devices_title).Text = Application.Core.Resources.Resource.ConnectedWiredInputs;
            view.FindViewById<TextView>(Resource.Id.empty_list_label).Text = Application.Core.Resources.Resource.EmptyList;
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.connect_button), Application.Core.Resources.Resource.Add);
        }

        public void OnDestroy()
        {
            // Hands the view/handler pairs stored by InitGroups back to Functions.
            Functions.OnDestroyBasicGroupSelectingButtons(_connectedDevicesGroupEvents);
        }
    }
    
    /// <summary>
    /// Placed in the right_content container of MainViewModel; ViewModelType is given here because
    /// this fragment derives from the non-generic BaseFragment.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.right_content, ViewModelType = typeof(PartitionTransmitterViewModel))]
    public class PartitionTransmitterLandView : BaseFragment
    {
        private PartitionTransmitterBaseView _partitionBaseView;
        protected override int FragmentId => Resource.Layout.fragment_partition_transmitter;

        /// <summary>
        /// Cast with as, so it is null when ViewModel is of another type.
        /// </summary>
        private PartitionTransmitterViewModel _partitionViewModel => ViewModel as PartitionTransmitterViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // A new helper is made for each created view and kept in a field, so OnDestroy reaches
            // the same instance.
            _partitionBaseView = new PartitionTransmitterBaseView(_partitionViewModel);
            
            _partitionBaseView.InitLocale(view);
            _partitionBaseView.InitGroups(Activity, view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _partitionBaseView.OnDestroy();
        }
    }
}
