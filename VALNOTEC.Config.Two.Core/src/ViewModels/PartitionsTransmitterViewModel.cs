/*
 * Keeps the list of transmitter partitions for the current configuration, along with which one is
 * selected. On each NewConfigurationMessage it disposes the old child view models and builds one
 * child per device partition through the IoC container. The children go into an unsorted base
 * collection, and a copy sorted by partition Id is published as PartitionViewModels. Selection is
 * tracked both as an item and as an index, and the index is mirrored into SavedIndex. Search
 * requests are passed to each child, and UpdateContext clears the device's partition list before
 * each child updates the device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class PartitionsTransmitterViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
    {

        private PartitionTransmitterViewModel _selectedPartition;
        private int _selectedIndexPartition;
        /// <summary>
        /// Holds the children in insertion order. Its count feeds HeaderText, and its
        /// CollectionChanged handler raises the bound property changes.
        /// </summary>
        private ObservableCollection<PartitionTransmitterViewModel> _partitionViewModelsBase;
        /// <summary>
        /// Holds the sorted copy that views bind to. UpdateSortedCollection replaces it wholesale
        /// rather than editing it in place.
        /// </summary>
        private ObservableCollection<PartitionTransmitterViewModel> _partitionViewModels;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        public PartitionTransmitterViewModel SelectedPartition
        {
            get => _selectedPartition;
            set => SetProperty(ref _selectedPartition, value);
        }

        public int SelectedIndexPartition
        {
            get => _selectedIndexPartition;
            set
            {
                // SavedIndex follows every assignment, including the -1 that Clear sets.
                SavedIndex = value;
                SetProperty(ref _selectedIndexPartition, value);
            }
        }

        public ObservableCollection<PartitionTransmitterViewModel> PartitionViewModels
        {
            get => _partitionViewModels;
            set => SetProperty(ref _partitionViewModels, value);
        }

        public bool AddedItem { get; set; }
        public bool RemovedItem { get; set; }
        public int SavedIndex { get; set; }
        public bool IsMultiList { get; set; }

        public override string Title => Resource.Partitions;
        /// <summary>
        /// With 3 child view models and a device partition count of 8, the text ends in "3/8".
        /// </summary>
        public string HeaderText => $"{Resource.Partitions}  {_partitionViewModelsBase.Count}/{_context.ObservableDevice.Counts.Partitions}";

        public PartitionsTransmitterViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;
            // -1 means nothing is selected, and ViewAppearing relies on it to auto-select the
            // first partition.
            _selectedIndexPartition = -1;
            CreateObservableCollections();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
        }

        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            if (viewModel is PartitionTransmitterViewModel partition)
            {
                // IndexOf gives -1 for a partition that is not in the sorted list, which leaves no
                // index selected.
                int indexPartition = PartitionViewModels.IndexOf(partition);
                SelectedIndexPartition = indexPartition;
            }
        }

        private void Search(SearchMessage message)
        {
            SearchedElementsGroup searchedElementsGroup = new SearchedElementsGroup { Header = Title };
            foreach (PartitionTransmitterViewModel partitionViewModel in _partitionViewModels)
            {
                partitionViewModel.Search(this, message, searchedElementsGroup);
            }
            // The group is added once all children have run, whatever they put into it.
            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        private void CreateObservableCollections()
        {
            _partitionViewModelsBase = new ObservableCollection<PartitionTransmitterViewModel>();
            // Only the base collection gets the handler, because PartitionViewModels is replaced
            // rather than mutated.
            _partitionViewModelsBase.CollectionChanged += PartitionViewModels_CollectionChanged;
            PartitionViewModels = new ObservableCollection<PartitionTransmitterViewModel>();
        }

        private void PartitionViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => PartitionViewModels);
            RaisePropertyChanged(() => HeaderText);
        }

        /// <summary>
        /// Input is either a single partition or an IList from a multi-selection list.
        /// </summary>
        public async void SetContentCommand(object input)
        {
            if (input is null) return;
            if (input is PartitionTransmitterViewModel partition)
            {
                SelectedIndexPartition = PartitionViewModels.IndexOf(partition);
                SelectedPartition = partition;

                partition.ViewAppearing();
                await _navigationService.Navigate(partition);
            }
            else
            {
                // Cast throws when input is neither a partition nor an IList, or when an element
                // is not a BaseViewModel.
                var viewModels = ((IList)input).Cast<BaseViewModel>();
                if (viewModels.Any())
                {
                    // Several selected items clear SelectedPartition. A single item is navigated
                    // to without updating SelectedIndexPartition or SelectedPartition.
                    if (viewModels.Count() > 1)
                        SelectedPartition = null;
                    else
                    {
                        viewModels.ElementAt(0).ViewAppearing();
                        await _navigationService.Navigate(viewModels.ElementAt(0));
                    }
                }
                else
                    SelectedPartition = null;
            }
        }

        public override void ViewAppearing()
        {
            RemovedItem = true;
            // The first partition is selected only when nothing is selected yet, so an existing
            // selection survives repeated appearances.
            if (PartitionViewModels.Count > 0 && SelectedIndexPartition == -1)
            {
                SelectedIndexPartition = 0;
                SelectedPartition = PartitionViewModels[0];
                SelectedPartition?.ViewAppearing();
            }

            UpdatePartitionInfo();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The children are disposed through the sorted list, which holds the same instances as
            // the base collection.
            foreach (var partition in PartitionViewModels)
            {
                partition.Dispose();
            }
        }


        private void UpdateSortedCollection()
        {
            // OrderBy is stable, so partitions with equal Ids keep their insertion order.
            var sortedCollection = _partitionViewModelsBase.OrderBy(p => p.Partition.Id);

            ObservableCollection<PartitionTransmitterViewModel> aux = new ObservableCollection<PartitionTransmitterViewModel>();
            foreach (var item in sortedCollection)
            {
                aux.Add(item);
            }
            // Assigning a new collection goes through SetProperty so bindings see the replacement.
            PartitionViewModels = new ObservableCollection<PartitionTransmitterViewModel>(aux);
        }

        /// <summary>
        /// Disposes the children, recreates both collections with the handler attached to the new
        /// base, resets the selection and announces the change through PartitionsChangedMessage.
        /// </summary>
        public void Clear()
        {
            foreach (PartitionTransmitterViewModel partition in PartitionViewModels)
            {
                partition.Dispose();
            }
            CreateObservableCollections();
            SelectedIndexPartition = -1;
            SelectedPartition = null;
            _messenger.Publish(new PartitionsChangedMessage(this));
        }

        private void Initialize(NewConfigurationMessage message)
        {
            Clear();

            foreach (var partition in _context.ObservableDevice.Partitions)
            {
                var partitionViewModel = Mvx.IoCProvider.IoCConstruct<PartitionTransmitterViewModel>();
                // The cast throws if a device partition is not a PartitionTransmitterObservable.
                partitionViewModel.Initialize((PartitionTransmitterObservable)partition);
                _partitionViewModelsBase.Add(partitionViewModel);
            }

            // The sorted list has to be rebuilt before ViewAppearing, which reads
            // PartitionViewModels to pick and refresh partitions.
            UpdateSortedCollection();

            ViewAppearing();
        }

        private void UpdatePartitionInfo()
        {
            // Max throws on an empty sequence, so an empty list returns early.
            if (!PartitionViewModels.Any())
                return;

            short maxPartitionId = PartitionViewModels.Max(p => p.Partition.Id);

            foreach (PartitionTransmitterViewModel partition in PartitionViewModels)
            {
                // Each partition gets a flag list of length maxId+1 with only its own Id set. For
                // Ids 0, 2 and 5 the list has 6 entries, and partition 2 gets
                // false,false,true,false,false,false.
                List<bool> states = Enumerable.Repeat(false, maxPartitionId + 1).ToList();
                // A negative Id fails this check, so that partition's flag list stays all false.
                if (partition.Partition.Id >= 0 && partition.Partition.Id < states.Count)
                {
                    states[partition.Partition.Id] = true;
                }
                partition.Partition.PartitionInfo = PartitionHelper.CreatePartitionInfo(states);
                partition.ViewAppearing();
            }
        }

        public void SelectListItem(object item)
        {
            BaseViewModel viewModel = null;
            if (item is PartitionTransmitterObservable partition)
            {
                // Matches the observable with == against each child's Partition. The method does
                // nothing when no child matches.
                viewModel = PartitionViewModels.FirstOrDefault(p => p.Partition == partition);
            }

            if (viewModel != null)
            {
                ChangeSelectedItem(viewModel);
            }
        }

        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            var transmitter = device as Application.Core.Domain.Device.ITransmitterDevice;
            if (transmitter == null) return;

            // The device's partition list is emptied before the children update the device. Each
            // child is passed true for validates whatever this method received.
            if (transmitter != null) transmitter.Partitions.Clear();
            foreach (PartitionTransmitterViewModel partition in _partitionViewModels)
            {
                partition.UpdateContext(device, true);
            }
            _logger.Info($"{this} updated context");
        }
    }
}
