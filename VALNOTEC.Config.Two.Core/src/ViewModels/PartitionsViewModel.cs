/*
 * Keeps the configuration's partitions as view models in two collections: a base collection in
 * insertion order and an Id-sorted copy that the view binds to. A new-configuration message
 * rebuilds both from the device's partitions. Add and remove commands change the base collection,
 * the sorted list and the device's observable partition list together. After selection or
 * numbering changes, UpdatePartitionInfo recomputes every partition's info flags. UpdateContext
 * writes each partition slot that has no view model back to the device config as cleared and
 * disabled, then lets each view model write its own partition.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Partitions;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class PartitionsViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
    {
        #region Private members

        /// <summary>
        /// Selected view model; it is not always in step with the index below, for example after a
        /// multi-selection clears it.
        /// </summary>
        private PartitionViewModel _selectedPartition;
        /// <summary>
        /// Position in the sorted PartitionViewModels list, or -1 when nothing is selected.
        /// </summary>
        private int _selectedIndexPartition;

        /// <summary>
        /// Holds the view models in insertion order; its CollectionChanged handler drives the
        /// property notifications and the header count.
        /// </summary>
        private ObservableCollection<PartitionViewModel> _partitionViewModelsBase;
        /// <summary>
        /// Sorted by Partition.Id and replaced wholesale by UpdateSortedCollection, so any
        /// reference to an earlier instance goes stale.
        /// </summary>
        private ObservableCollection<PartitionViewModel> _partitionViewModels;

        private readonly IMemoryMapService _memoryMapService;
        private readonly IPartitionService _partitionService;
        private readonly IDataContext _context;

        #endregion

        #region Public members

        public PartitionViewModel SelectedPartition
        {
            get => _selectedPartition;
            set => SetProperty(ref _selectedPartition, value);
        }

        public int SelectedIndexPartition
        {
            get => _selectedIndexPartition;
            set
            {
                // SavedIndex records every assigned index, even one that SetProperty treats as
                // unchanged.
                SavedIndex = value;
                SetProperty(ref _selectedIndexPartition, value);
            }
        }

        public ObservableCollection<PartitionViewModel> PartitionViewModels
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
        /// Counts the base collection against the device's partition capacity, so three partitions
        /// on an eight-slot device read "Partitions  3/8".
        /// </summary>
        public string HeaderText => $"{Resource.Partitions}  {_partitionViewModelsBase.Count}/{_context.ObservableDevice.Counts.Partitions}";

        #endregion

        public PartitionsViewModel(IMemoryMapService memoryMapService, IPartitionService partitionService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _partitionService = partitionService;
            _context = context;
            // The field is set directly, so SavedIndex stays 0, and the -1 lets the first
            // ViewAppearing select the first partition.
            _selectedIndexPartition = -1;

            CreateObservableCollections();

            // The tokens are kept so these subscriptions stay alive for the life of the view
            // model.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<RemovePartitionMessage>(RemovePartition));
        }

        /// <summary>
        /// SingleOrDefault throws if more than one view model's partition equals the message's
        /// partition; RemovedAction runs only after the user confirms the dialog and the removal
        /// completes.
        /// </summary>
        private async void RemovePartition(RemovePartitionMessage message)
        {
            var partitionToRemove = PartitionViewModels.SingleOrDefault(e => e.Partition.Equals(message.Partition));
            var removalSucceed = await RemoveCommand(partitionToRemove);

            if (removalSucceed)
                message.RemovedAction();
        }

        #region Methods

        /// <summary>
        /// The index comes from the sorted list and is -1 when the view model is not in it.
        /// </summary>
        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            if (viewModel is PartitionViewModel vm)
            {
                var index = PartitionViewModels.IndexOf(vm);
                SelectedIndexPartition = index;
                SetContentCommand(viewModel);
            }
        }

        /// <summary>
        /// Each search adds exactly one group under this view's title, even when no partition
        /// matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            SearchedElementsGroup group = new SearchedElementsGroup
            {
                Header = Title
            };

            foreach (PartitionViewModel partition in _partitionViewModels)
            {
                partition.Search(this, message, group);
            }

            message.SearchElementsGroups.Add(group);
        }

        /// <summary>
        /// Both collections are new instances, so the change handler is attached to the fresh base
        /// collection and the old one no longer raises notifications here.
        /// </summary>
        private void CreateObservableCollections()
        {
            _partitionViewModelsBase = new ObservableCollection<PartitionViewModel>();
            _partitionViewModelsBase.CollectionChanged += PartitionViewModels_CollectionChanged;

            PartitionViewModels = new ObservableCollection<PartitionViewModel>();
        }

        /// <summary>
        /// HeaderText depends on the base collection's count, so both properties are raised on
        /// every add or remove there.
        /// </summary>
        private void PartitionViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => PartitionViewModels);
            RaisePropertyChanged(() => HeaderText);
        }

        /// <summary>
        /// A single view model updates the selection and navigates to it. A list with several items
        /// clears SelectedPartition; a one-item list navigates without touching the selection; an
        /// empty list clears it.
        /// </summary>
        public async void SetContentCommand(object items)
        {
            if (items == null)
                return;

            if (items is PartitionViewModel viewModel)
            {
                SelectedIndexPartition = PartitionViewModels.IndexOf(viewModel);
                SelectedPartition = viewModel;

                viewModel.ViewAppearing();
                await _navigationService.Navigate(viewModel);
            }
            else
            {
                var selectedItems = ((IList)items).Cast<BaseViewModel>();

                if (selectedItems.Any())
                {
                    if (selectedItems.Count() > 1)
                        SelectedPartition = null;
                    else
                    {
                        selectedItems.ElementAt(0).ViewAppearing();
                        await _navigationService.Navigate(selectedItems.ElementAt(0));
                    }
                }
                else
                    SelectedPartition = null;
            }
        }

        /// <summary>
        /// The first partition is selected only when nothing is selected yet, for example right
        /// after construction or Clear.
        /// </summary>
        public override void ViewAppearing()
        {
            RemovedItem = true;

            if (PartitionViewModels.Count > 0 && SelectedIndexPartition == -1)
            {
                SelectedIndexPartition = 0;
                SelectedPartition = PartitionViewModels[0];
                SelectedPartition?.ViewAppearing();
            }

            UpdatePartitionInfo();
        }

        /// <summary>
        /// Only the view models in the sorted list are disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            foreach (PartitionViewModel partitionViewModel in PartitionViewModels)
            {
                partitionViewModel.Dispose();
            }
        }

        /// <summary>
        /// OrderBy is stable, so partitions with equal Ids keep their insertion order; assigning a
        /// new collection makes SetProperty notify the view of the replacement.
        /// </summary>
        private void UpdateSortedCollection()
        {
            var sortedPartitions = _partitionViewModelsBase.OrderBy(p => p.Partition.Id);

            ObservableCollection<PartitionViewModel> observableCollection = new ObservableCollection<PartitionViewModel>();

            foreach (var partitionViewModel in sortedPartitions)
            {
                observableCollection.Add(partitionViewModel);
            }

            PartitionViewModels = new ObservableCollection<PartitionViewModel>(observableCollection);
        }

        public void AddPartitionCommand()
        {
            try
            {
                // The service picks the number for the new partition; the factory builds the
                // domain partition for it.
                short newIndex = _partitionService.GetFirstIndex();

                TalrolorPartitionObservable talrolorLegacyPartition = new TalrolorPartitionObservable((ITalrolorPartition)PartitionFactory.GetPartition(newIndex));
                PartitionViewModel partitionViewModel = Mvx.IoCProvider.IoCConstruct<PartitionViewModel>();

                partitionViewModel.Initialize(talrolorLegacyPartition);
                partitionViewModel.PartitionNumberUpdated += OnPartitionNumberUpdated;

                // The new partition goes into the device's list, the base collection and the
                // re-sorted list, so all three agree before PartitionsChangedMessage is published.
                _context.ObservableDevice.Partitions.Add(talrolorLegacyPartition);

                _partitionViewModelsBase.Add(partitionViewModel);

                UpdateSortedCollection();

                _messenger.Publish(new PartitionsChangedMessage(this));

                AddedItem = true;

                // The selected index takes the new partition's number as its value.
                SelectedIndexPartition = newIndex;
            }
            catch (MissingFieldException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }

            UpdatePartitionInfo();
        }

        /// <summary>
        /// Empties the view before a configuration is rebuilt; disposal covers the sorted list,
        /// then fresh collections replace both lists.
        /// </summary>
        public void Clear()
        {
            foreach (var partitionViewModel in PartitionViewModels)
            {
                partitionViewModel.Dispose();
            }

            CreateObservableCollections();

            SelectedIndexPartition = -1;
            SelectedPartition = null;
        }

        public async Task<bool> RemoveCommand(PartitionViewModel partitionViewModel, bool showRemoveDialog = true)
        {
            // The dialog is told one item is being removed; declining leaves everything untouched
            // and returns false.
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeItemsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                var result = await _navigationService.Navigate<int, bool>(removeItemsDialogViewModel, 1);

                if (!result)
                    return false;
            }

            // The index is read before removal, so the item that moves into this slot becomes the
            // new selection.
            var index = PartitionViewModels.IndexOf(partitionViewModel);

            // The connected devices are detached before the view model is disposed and dropped
            // from both collections and from the device.
            partitionViewModel.RemoveDevices(partitionViewModel.ConnectedDevicesViewModels.ToArray());

            partitionViewModel.Dispose();
            PartitionViewModels.Remove(partitionViewModel);
            _partitionViewModelsBase.Remove(partitionViewModel);

            _context.ObservableDevice.Partitions.Remove(partitionViewModel.Partition);

            if (PartitionViewModels.Count > 0)
            {
                // Removing the last item leaves the index past the end, so it steps back: with
                // three partitions, removing index 2 leaves a count of 2 and selects index 1.
                if (PartitionViewModels.Count == index)
                    index--;

                SelectedIndexPartition = index;
            }
            else
            {
                SelectedIndexPartition = -1;
                SelectedPartition = null;
            }

            if (SelectedIndexPartition >= 0)
                SelectedPartition = PartitionViewModels.ElementAt(SelectedIndexPartition);

            return true;
        }

        /// <summary>
        /// Asks once for the whole batch using its count, then removes each item with the dialog
        /// suppressed; an empty selection only refreshes the partition info.
        /// </summary>
        public async void RemovePartitionsCommand(object elements)
        {
            var modelsCollection = ((IEnumerable)elements).Cast<PartitionViewModel>().ToArray();

            if (modelsCollection.Length == 0)
            {
                UpdatePartitionInfo();
                return;
            }

            RemoveItemsDialogViewModel removeItemsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            var result = await _navigationService.Navigate<int, bool>(removeItemsDialogViewModel, modelsCollection.Length);

            if (!result)
                return;

            foreach (var partitionViewModel in modelsCollection)
            {
                await RemoveCommand(partitionViewModel, false);
            }

            RemovedItem = true;
            _messenger.Publish(new PartitionsChangedMessage(this));

            UpdatePartitionInfo();
        }

        private void Initialize(NewConfigurationMessage message)
        {
            // A new configuration discards all existing view models and rebuilds them from the
            // device's partitions. Each partition is assumed to be a TalrolorPartitionObservable.
            Clear();

            foreach (var partition in _context.ObservableDevice.Partitions)
            {
                PartitionViewModel partitionViewModel = Mvx.IoCProvider.IoCConstruct<PartitionViewModel>();
                partitionViewModel.Initialize((TalrolorPartitionObservable)partition);
                partitionViewModel.PartitionNumberUpdated += OnPartitionNumberUpdated;
                _partitionViewModelsBase.Add(partitionViewModel);
            }

            // Clear has reset the index to -1, so the ViewAppearing call that follows selects the
            // first sorted partition.
            UpdateSortedCollection();

            ViewAppearing();
            _messenger.Publish(new PartitionsChangedMessage(this));
        }

        /// <summary>
        /// A number change can move a partition in the Id order. The selection is remembered and
        /// reset, the list is re-sorted, and ChangeSelectedItem then finds the partition at its new
        /// position. With no selection, both SetContentCommand and ChangeSelectedItem do nothing.
        /// </summary>
        private void OnPartitionNumberUpdated()
        {
            var updateIndex = SelectedPartition;

            if (updateIndex != null)
            {
                SelectedIndexPartition = 0;
                SelectedPartition = null;
            }

            SetContentCommand(updateIndex);

            UpdateSortedCollection();

            ChangeSelectedItem(updateIndex);

            UpdatePartitionInfo();
        }

        private void UpdatePartitionInfo()
        {
            // An empty list is skipped; Max would throw on it.
            if (!PartitionViewModels.Any())
                return;

            short maxPartitionId = PartitionViewModels.Max(p => p.Partition.Id);

            foreach (var partitionViewModel in PartitionViewModels)
            {
                // Each partition gets its own list of maxId+1 flags with only its own Id set. With
                // Ids 0, 2 and 5 the lists have six entries, and partition 2 gets false, false,
                // true, false, false, false.
                var partitionInfo = Enumerable.Repeat(false, maxPartitionId + 1).ToList();

                if (partitionViewModel.Partition.Id >= 0 && partitionViewModel.Partition.Id < partitionInfo.Count)
                    partitionInfo[partitionViewModel.Partition.Id] = true;

                partitionViewModel.Partition.PartitionInfo = PartitionHelper.CreatePartitionInfo(partitionInfo);

                partitionViewModel.ViewAppearing();
            }
        }

        public void SelectListItem(object item)
        {
            // The lookup compares partitions by reference, so only the exact observable instance
            // held by a view model matches.
            BaseViewModel viewModel = null;

            if (item is TalrolorPartitionObservable partition)
                viewModel = PartitionViewModels.FirstOrDefault(p => p.Partition == partition);

            if (viewModel != null)
                ChangeSelectedItem(viewModel);
        }

        #region IContextUpdater

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Devices that are not ITalrolorDevice are left unchanged.
            if (!(device is ITalrolorDevice))
                return;

            // The device's partition list is emptied so that the view models' UpdateContext calls
            // below can repopulate it.
            if (device is ITalrolorDevice activeFTalrolor)
                activeFTalrolor.Partitions.Clear();

            // Algunas particiones puede que no tengan asignada la IControlUnit --> se ponen a disable por default
            for (short i = 0; i < device.Counts.Partitions; i++)
            {
                if (PartitionViewModels.Count(e => e.Partition.Id == i) <= 0)
                {
                    // The options are zeroed first and then read back, so the disable flag set
                    // afterwards is not lost to that zeroing.
                    _memoryMapService.SetParam<TalrolorPartitionOptions>(device.Config, 0, i);
                    _memoryMapService.SetParam<TalrolorPartitionTimeForExit>(device.Config, 0, i);
                    _memoryMapService.SetParam<TalrolorPartitionAlarmTime>(device.Config, 0, i);
                    _memoryMapService.SetParam<TalrolorPartitionName>(device.Config, "", i);
                    var partitionOptionsParam = _memoryMapService.GetParam<TalrolorPartitionOptions>(device.Config, i);
                    partitionOptionsParam.IsDisable = true;
                    _memoryMapService.SetParam(device.Config, partitionOptionsParam);
                }
            }

            // Each view model then writes its own partition into the device.
            foreach (PartitionViewModel partition in _partitionViewModels)
            {
                partition.UpdateContext(device);
            }

            _logger.Info($"{this} updated context");
        }

        #endregion

        #endregion
    }
}
