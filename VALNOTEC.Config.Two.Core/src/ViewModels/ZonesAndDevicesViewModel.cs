/*
 * Maintains the zones-and-devices list: it builds one view model per wired input, wired output,
 * wireless input, keypad, wireless output, smart tag and remote controller found in the shared
 * data context, keeps them sorted and grouped for display, and writes additions and removals back
 * into that context. Messenger messages drive most work: a new configuration rebuilds everything,
 * add/remove/mode-change messages mutate the list, and a devices-changed message pushes every view
 * model into a device and resets unused memory-map slots. Three collections are chained: the
 * master list raises change events, which rebuild a sorted copy and from it the filtered copy the
 * view binds to. Wired zones in TEOL mode are paired with the line eight ids higher, and those
 * pairings are recomputed after every reorder.
 */
using System;
using System.Collections.ObjectModel;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.Models.NewZoneOrDevice;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.MvvmApp.Messages;
using Application.Core.Factories;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using Application.Core.DataContext;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.WirelessDevices.MagneticContacts.Models;
using static VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.WirelessKeypadObservable;
using Application.Core.MvvmApp.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Services;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.RemoteController;

using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Application.Core.Resources;
using Application.Core.Exceptions;
using VALNOTEC.Config.Two.Core.Models.ZonesAndDevices;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.SmartDevices;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class ZonesAndDevicesViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
    {
        private const int WiredZonesCount = 8;

        /// <summary>
        /// Currently shown item; cleared whenever a selection has several items or none at all.
        /// </summary>
        private BaseViewModel _selectedItem;

        /// <summary>
        /// Position in the sorted-and-filtered list, with -1 meaning nothing is selected.
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// Master list of all child view models; only this collection has the CollectionChanged
        /// handler attached, so every add or remove here triggers a re-sort or refilter.
        /// </summary>
        private ObservableCollection<BaseViewModel> _zonesAndDevicesViewModels;

        /// <summary>
        /// Ordered copy built by CreateSortedCollection; removals must be applied here before the
        /// master list because a Remove event refilters straight from this copy.
        /// </summary>
        private ObservableCollection<BaseViewModel> _zonesAndDevicesViewModelsSorted;

        /// <summary>
        /// Bound copy of the sorted list whose items carry their group info; it is replaced by a
        /// new instance on each refilter so the setter raises a property change.
        /// </summary>
        private ObservableCollection<BaseViewModel> _zonesAndDevicesViewModelsSortedAndFiltered;

        private readonly IDataContext _context;
        private readonly IInputService _inputService;

        private readonly IMemoryMapService _memoryMapService;

        private readonly ISmartTagService _smartTagService;

        private readonly IWirelessDeviceService _wirelessDeviceService;

        private readonly IRemoteControllerService _remoteControllerService;

        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// While true, collection events and Reorder callbacks are ignored; set during Initialize
        /// and batch removal so the list is rebuilt once at the end instead of after every item.
        /// </summary>
        private bool _suppressSorting;

        /// <summary>
        /// Kind of line last added, passed to the add dialog so it opens on the same kind next
        /// time.
        /// </summary>
        private AddZoneOrDeviceDialogBaseViewModel.DeviceLineType _lastDeviceLineType;

        public BaseViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                SetProperty(ref _selectedItem, value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            set
            {
                // SavedIndex is written before SetProperty, so it always mirrors the last assigned
                // index, including -1.
                SavedIndex = value;
                SetProperty(ref _selectedIndex, value);
            }
        }

        public ObservableCollection<BaseViewModel> ZonesAndDevicesViewModelsSortedAndFiltered
        {
            get { return _zonesAndDevicesViewModelsSortedAndFiltered; }
            set
            {
                SetProperty(ref _zonesAndDevicesViewModelsSortedAndFiltered, value);
            }
        }

        public bool AddedItem { get; set; }

        public bool RemovedItem { get; set; }

        public int SavedIndex { get; set; }

        public bool IsMultiList { get; set; }

        /// <summary>
        /// Feature flags of the current configuration, assigned in Initialize;
        /// CreateSortedCollection reads it, so sorting must not run before the first configuration
        /// is loaded.
        /// </summary>
        public DeviceSupportedProperties Support { get; set; }

        public ZonesAndDevicesViewModel(IMemoryMapService memoryMapService, IInputService inputService,
            ISmartTagService smartTagService, IWirelessDeviceService wirelessDeviceService, IDataContext context,
            IRemoteControllerService remoteControllerService, IAppConfigurationService appConfigurationService)
        {
            _memoryMapService = memoryMapService;
            _inputService = inputService;
            _wirelessDeviceService = wirelessDeviceService;
            _smartTagService = smartTagService;
            _context = context;
            _remoteControllerService = remoteControllerService;
            _appConfigurationService = appConfigurationService;

            // Going through the property also sets SavedIndex to -1.
            SelectedIndex = -1;
            Title = Resource.Devices;

            CreateObservableCollections();

            // The tokens are kept in the base list so the messenger subscriptions stay alive for
            // the view model's lifetime.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<RemoveDeviceMessage>(x => RemoveDevice(x)));
            _subscriptionTokens.Add(_messenger.Subscribe<InputModeChangedMessage>(InputModeChanged));
            _subscriptionTokens.Add(_messenger.Subscribe<NewZoneOrDeviceMessage>(AddZoneOrDevice));
            _subscriptionTokens.Add(_messenger.Subscribe<DevicesChangedMessage>(DevicesChanged));
        }

        private void DevicesChanged(DevicesChangedMessage message)
        {
            // Pushes all view models into the device carried by the message and resets unused
            // memory-map slots.
            UpdateContext(message.Device, message.Validates);
        }

        private async void RemoveDevice(RemoveDeviceMessage message)
        {
            // Asks for confirmation; the message's callback runs only when the user agreed and the
            // item was removed.
            if (await RemoveSingleElementCommand(message.ViewModel))
            {
                message.RemovedAction();
            }
        }

        /// <summary>
        /// Keeps the TEOL partner line in step when a wired input changes mode; only ids below 8
        /// are handled, so a secondary line changing mode does nothing here.
        /// </summary>
        private async void InputModeChanged(InputModeChangedMessage message)
        {
            short inputId = message.InputElement.Input.Id;
            WiredInputViewModel inputModel = message.InputElement;

            // Leaving TEOL drops the partner wired line (id + 8) from both the list and the
            // context.
            if (message.FromMode == InputMode.TEOL && inputId < WiredZonesCount)
            {
                RemoveConnectedTEOL(inputModel);
            }

            if (message.ToMode == InputMode.TEOL && inputId < WiredZonesCount)
            {
                // If nothing occupies the partner line, a new wired input is cloned from this one
                // with Id + 8 and the name from the message, added to the context, and both inputs
                // are linked to each other.
                if (IsTEOLBLineAvailable(inputId + WiredZonesCount))
                {
                    // First throws if the context holds no wired input with this id, so the input
                    // must already be in the context.
                    TalrolorWiredInput newConnectedModel = InputFactory.GetTalrolorWiredInput(_context.ObservableDevice.WiredInputs.First(wi => wi.Id == inputId) as ITalrolorInput);
                    newConnectedModel.Id += WiredZonesCount;
                    newConnectedModel.Name = message.Name;

                    TalrolorWiredInputObservable newConnectedObservableModel =
                    new TalrolorWiredInputObservable(newConnectedModel);
                    var newConnectViewModel =
                        AddInitializableElement<WiredInputViewModel, TalrolorWiredInputObservable>(
                            newConnectedObservableModel, true) as WiredInputViewModel;

                    inputModel.UpdateConnectedTEOL(newConnectViewModel);
                    newConnectViewModel.UpdateConnectedTEOL(inputModel);
                }
                else
                {
                    string infoMessage = $"{Resource.ToAddTEOLBRemoveZone}".Replace("{0}", $"{inputId + WiredZonesCount + 1}");

                    var infoDialog = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
                    infoDialog.Title = Resource.ZoneTEOLB;
                    infoDialog.InfoMessage = infoMessage;
                    infoDialog.IsAlert = true;
                    await _navigationService.Navigate(infoDialog);

                    // When the line is taken, the input is linked to whatever holds it: a keypad,
                    // wireless input or wireless output view model, otherwise a smart-device input
                    // (possibly null).
                    var model = _zonesAndDevicesViewModels.FirstOrDefault(vm =>
                        vm is WirelessKeypadViewModel k && k.Input.Id == inputId + WiredZonesCount ||
                        vm is WirelessInputViewModel kvw && kvw.Input.Id == inputId + WiredZonesCount ||
                        vm is WirelessOutputViewModel ow && ow.Output.WirelessDevice.Number == inputId + WiredZonesCount);

                    var smartDeviceInput = _context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().FirstOrDefault(sd => sd.LineIn == inputId + WiredZonesCount);

                    if (model == null)
                    {
                        inputModel.UpdateConnectedTEOL(smartDeviceInput);
                    }
                    else
                    {
                        inputModel.UpdateConnectedTEOL(model);
                    }
                }
                // Refreshes the input so its view shows the new partner.
                inputModel.ViewAppearing();
            }
        }

        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            // Navigates first, then moves the list selection to match; IndexOf yields -1 if the
            // item is not in the filtered list.
            SetContentCommand(viewModel);
            int index = _zonesAndDevicesViewModelsSortedAndFiltered.IndexOf(viewModel);
            SelectedIndex = index;
        }

        private void Search(SearchMessage message)
        {
            // One result group per search, headed with this page's title, filled by each
            // searchable child and appended even when nothing matched.
            var searchedElementGroup = new SearchedElementsGroup { Header = Title };

            foreach (BaseViewModel bvm in _zonesAndDevicesViewModels)
            {
                if (bvm is ISearchViewModel searchViewModel)
                {
                    searchViewModel.Search(this, message, searchedElementGroup);
                }
            }

            message.SearchElementsGroups.Add(searchedElementGroup);
        }

        /// <summary>
        /// Accepts either one view model or a collection of selected items; anything else that is
        /// not an ICollection&lt;object&gt; fails at the cast below.
        /// </summary>
        public async void SetContentCommand(object viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            if (viewModel is BaseViewModel singleElement)
            {
                // ViewAppearing runs before navigation so the detail view gets fresh data.
                singleElement.ViewAppearing();
                await _navigationService.Navigate(singleElement);
            }
            else
            {
                var models = ((ICollection<object>)viewModel)
                    .Where(e => e is BaseViewModel)
                    .Cast<BaseViewModel>();

                if (models.Any())
                {
                    // With several items selected no detail page is opened and the selection is
                    // cleared; exactly one selected item is treated like a single view model.
                    if (models.Count() > 1)
                    {
                        SelectedItem = null;
                    }
                    else
                    {
                        models.ElementAt(0).ViewAppearing();
                        await _navigationService.Navigate(models.ElementAt(0));
                    }
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }

        public override async void ViewAppearing()
        {
            // The flag is set on every appearance.
            RemovedItem = true;

            // With more than one item and no selection, the second row (index 1) is selected and
            // refreshed, not the first.
            if (_zonesAndDevicesViewModels.Count > 1 && SelectedIndex == -1)
            {
                SelectedIndex = 1;
                SelectedItem = ZonesAndDevicesViewModelsSortedAndFiltered[1];

                SelectedItem?.ViewAppearing();
            }

            // Every child is refreshed in parallel on the thread pool; the TEOL links are
            // recomputed only after all refreshes finish.
            await Task.Run(() =>
            {
                Parallel.ForEach(_zonesAndDevicesViewModels, viewModel => viewModel.ViewAppearing());
            }).ContinueWith(t => UpdateConnectedTEOLs());
        }

        protected override void Dispose(bool disposing)
        {
            // Children are disposed after the base so each owned view model releases its resources
            // too.
            base.Dispose(disposing);
            foreach (BaseViewModel bvm in _zonesAndDevicesViewModels)
            {
                bvm.Dispose();
            }
        }

        private void CreateObservableCollections()
        {
            // A new master list replaces the old one; the handler is attached to the new instance
            // only.
            _zonesAndDevicesViewModels = new ObservableCollection<BaseViewModel>();
            _zonesAndDevicesViewModels.CollectionChanged += OnZonesAndDevicesChanged;
        }

        /// <summary>
        /// Called for master-list additions and resets, and for each child's Reorder event:
        /// rebuilds order, grouping and TEOL links in that order, because the links and groups
        /// depend on the rebuilt lists.
        /// </summary>
        private void OnReorder()
        {
            if (_suppressSorting)
            {
                return;
            }

            CreateSortedCollection();
            UpdateFilteredCollection();
            UpdateConnectedTEOLs();
        }

        /// <summary>
        /// Recomputes each TEOL wired input's partner link from the current context, so links stay
        /// right after adds, removes and renames.
        /// </summary>
        private void UpdateConnectedTEOLs()
        {
            foreach (var wiredInputModel in _zonesAndDevicesViewModels.OfType<WiredInputViewModel>())
            {
                if (wiredInputModel.Input.Mode == InputMode.TEOL)
                {
                    var wiredZoneDiff = wiredInputModel.Input.Id < WiredZonesCount ?
                        WiredZonesCount : -WiredZonesCount;

                    // A free partner line means no link; the link is set to null.
                    if (IsTEOLBLineAvailable(wiredInputModel.Input.Id + wiredZoneDiff))
                    {
                        wiredInputModel.UpdateConnectedTEOL(null);
                    }
                    else
                    {
                        var wirelessKeypadModel = _zonesAndDevicesViewModels.OfType<WirelessKeypadViewModel>().FirstOrDefault(km => km.Input.Id == wiredInputModel.Input.Id + wiredZoneDiff);
                        var wirelessInputModel = _zonesAndDevicesViewModels.OfType<WirelessInputViewModel>().FirstOrDefault(wi => wi.Input.Id == wiredInputModel.Input.Id + wiredZoneDiff);
                        var wirelessOutputModel = _zonesAndDevicesViewModels.OfType<WirelessOutputViewModel>().FirstOrDefault(wo => wo.Output.WirelessDevice.Number == wiredInputModel.Input.Id + wiredZoneDiff);
                        var smartDeviceInput = _context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().FirstOrDefault(sd => sd.LineIn == wiredInputModel.Input.Id + wiredZoneDiff);
                        var wiredInput = _zonesAndDevicesViewModels.OfType<WiredInputViewModel>().FirstOrDefault(wi => wi.Input.Id == wiredInputModel.Input.Id + wiredZoneDiff);

                        // When several kinds share the line the priority is keypad, wireless
                        // input, wireless output, wired input, then smart-device input.
                        if (wirelessKeypadModel != null)
                        {
                            wiredInputModel.UpdateConnectedTEOL(wirelessKeypadModel);
                        }
                        else if (wirelessInputModel != null)
                        {
                            wiredInputModel.UpdateConnectedTEOL(wirelessInputModel);
                        }
                        else if (wirelessOutputModel != null)
                        {
                            wiredInputModel.UpdateConnectedTEOL(wirelessOutputModel);
                        }
                        else if (wiredInput != null)
                        {
                            wiredInputModel.UpdateConnectedTEOL(wiredInput);
                        }
                        else
                        {
                            wiredInputModel.UpdateConnectedTEOL(smartDeviceInput);
                        }
                    }
                }
            }

            // A selected wired input is refreshed so its detail view shows the new link.
            if (SelectedItem is WiredInputViewModel)
            {
                SelectedItem.ViewAppearing();
            }
        }

        /// <summary>
        /// Removals only refilter because callers have already taken the item out of the sorted
        /// list; other actions (add, reset) re-sort from scratch.
        /// </summary>
        private void OnZonesAndDevicesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_suppressSorting)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                UpdateFilteredCollection();
                return;
            }

            OnReorder();
        }

        /// <summary>
        /// Every item in the sorted list must implement IGroupedModel or the cast fails; each
        /// receives a new group carrying its own id and title plus the set of all distinct group
        /// ids present.
        /// </summary>
        private void UpdateFilteredCollection()
        {
            var groupsIds =
                _zonesAndDevicesViewModelsSorted.Cast<IGroupedModel>()
                    .Select(d => d.Group.GroupId)
                    .Distinct();

            for (int i = 0; i < _zonesAndDevicesViewModelsSorted.Count; i++)
            {
                var viewModelGroup = _zonesAndDevicesViewModelsSorted[i] as IGroupedModel;
                viewModelGroup.Group = new ModelGroup(viewModelGroup.Group.GroupId, viewModelGroup.Group.GroupTitle,
                    groupsIds);
            }

            // A new collection instance is assigned so bindings see the property change rather
            // than item events.
            ZonesAndDevicesViewModelsSortedAndFiltered = new ObservableCollection<BaseViewModel>(_zonesAndDevicesViewModelsSorted);
        }

        /// <summary>
        /// Ordering is per kind by OrderKey, then the blocks are concatenated: zone-like items,
        /// then outputs, then smart tags, then remote controllers.
        /// </summary>
        private void CreateSortedCollection()
        {
            IEnumerable<BaseViewModel> result1;
            IEnumerable<BaseViewModel> result2;

            // With this flag wireless outputs are sorted together with wired outputs; otherwise
            // they are merged into the first block alongside inputs and keypads, ordered by the
            // same key.
            if (Support.WirelessSirenWithoutZones)
            {
                // OfType<IOrderedViewModel<uint>> drops any item of these kinds that does not
                // implement the uint ordering interface.
                result1 = _zonesAndDevicesViewModels.Where(
                        e => e is WirelessInputViewModel || e is WirelessKeypadViewModel || e is WiredInputViewModel)
                    .OfType<IOrderedViewModel<uint>>()
                    .OrderBy(k => k.OrderKey)
                    .Cast<BaseViewModel>();

                result2 = _zonesAndDevicesViewModels.Where(
                        e => e is WiredOutputViewModel || e is WirelessOutputViewModel)
                    .OfType<IOrderedViewModel<uint>>()
                    .OrderBy(k => k.OrderKey)
                    .Cast<BaseViewModel>();
            }
            else
            {
                result2 = _zonesAndDevicesViewModels.OfType<WiredOutputViewModel>()
                    .OrderBy(k => k.OrderKey)
                    .Cast<BaseViewModel>();

                result1 = _zonesAndDevicesViewModels.Where(
                        e => e is WirelessInputViewModel || e is WirelessOutputViewModel || e is WirelessKeypadViewModel || e is WiredInputViewModel)
                    .OfType<IOrderedViewModel<uint>>()
                    .OrderBy(k => k.OrderKey)
                    .Cast<BaseViewModel>();


            }

            var result3 = _zonesAndDevicesViewModels.OfType<SmartTagPastilleViewModel>()
                    .OrderBy(k => k.OrderKey)
                    .Cast<BaseViewModel>();

            var resultRemoteControllers = _zonesAndDevicesViewModels.OfType<RemoteControllerViewModel>()
                .OrderBy(k => k.OrderKey)
                .Cast<BaseViewModel>();

            var result4 = result1
                .Concat(result2)
                .Concat(result3)
                .Concat(resultRemoteControllers);

            _zonesAndDevicesViewModelsSorted = new ObservableCollection<BaseViewModel>(result4);
        }

        /// <summary>
        /// Removes all passed items after a single confirmation showing their count, without a
        /// dialog per item.
        /// </summary>
        public async void RemoveElementsCommand(object elements)
        {
            if (elements == null)
            {
                return;
            }

            BaseViewModel[] modelsCollection = ((IEnumerable)elements).Cast<BaseViewModel>().ToArray();
            if (modelsCollection.Length == 0)
            {
                return;
            }
            var confirmationDialog = DialogAssistant.AskUser(DialogType.RemoveItems, modelsCollection.Length);
            if (await _navigationService.Navigate<DialogResult>(confirmationDialog) == DialogResult.Cancel)
            {
                return;
            }

            // Suppression keeps the filtered list unchanged during the loop, so IndexOf still uses
            // the positions from before any removal.
            _suppressSorting = true;
            int lastSelectedIndex = SelectedIndex;

            foreach (var model in modelsCollection)
            {
                // Ends as the old position of the last item in the batch: removing rows 3 and 4 of
                // five leaves 4, later clamped to 2; an item not in the list gives -1.
                lastSelectedIndex = ZonesAndDevicesViewModelsSortedAndFiltered.IndexOf(model);
                // Each removal is awaited one after another so the context collections are changed
                // sequentially.
                await RemoveSingleElementCommand(model, false);
            }

            RemovedItem = true;
            _suppressSorting = false;
            // One refilter after the batch, since the suppressed Remove events skipped it.
            UpdateFilteredCollection();

            if (_zonesAndDevicesViewModels.Count > 0)
            {
                // When the index falls past the end, the selection moves to the last item so it
                // stays inside the list.
                if (lastSelectedIndex >= ZonesAndDevicesViewModelsSortedAndFiltered.Count)
                {
                    lastSelectedIndex = ZonesAndDevicesViewModelsSortedAndFiltered.Count - 1;
                }

                SelectedIndex = lastSelectedIndex;
            }
            else
            {
                SelectedIndex = -1;
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Returns false only when the user declines the dialog; otherwise the view model is
        /// disposed, removed from both lists and its backing object removed from the matching
        /// context collection.
        /// </summary>
        public async Task<bool> RemoveSingleElementCommand(BaseViewModel viewModel, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                var removeItemsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                if (!await _navigationService.Navigate<int, bool>(removeItemsDialogViewModel, 1))
                {
                    return false;
                }
            }

            RemovedItem = true;
            viewModel.Dispose();
            // Sorted list first: the master Remove event refilters from the sorted list, which
            // must no longer hold the item.
            _zonesAndDevicesViewModelsSorted.Remove(viewModel);
            _zonesAndDevicesViewModels.Remove(viewModel);

            if (viewModel is WirelessInputViewModel wirelessInputViewModel)
            {
                _context.ObservableDevice.WirelessInputs.Remove(wirelessInputViewModel.Input);
            }
            else if (viewModel is WirelessKeypadViewModel wirelessKeypadViewModel)
            {
                _context.ObservableDevice.WirelessInputs.Remove(wirelessKeypadViewModel.Input);
            }
            else if (viewModel is WirelessOutputViewModel wirelessOutputViewModel)
            {
                _context.ObservableDevice.WirelessOutputs.Remove(wirelessOutputViewModel.Output);
            }
            else if (viewModel is WiredInputViewModel wiredInputViewModel)
            {
                _context.ObservableDevice.WiredInputs.Remove(wiredInputViewModel.Input);

                // Removing a primary TEOL zone (id 0–7) also removes its partner line; removing a
                // partner (id 8–15) only clears the link held by its primary.
                if (wiredInputViewModel.Input.Mode == InputMode.TEOL)
                {
                    if (wiredInputViewModel.Input.Id < WiredZonesCount)
                    {
                        RemoveConnectedTEOL(wiredInputViewModel);
                    }
                    else if (wiredInputViewModel.Input.Id < WiredZonesCount * 2)
                    {
                        var connectedModel = (wiredInputViewModel.ConnectedTEOLModel as WiredInputViewModel);
                        connectedModel?.UpdateConnectedTEOL(null);
                    }
                }
            }
            else if (viewModel is WiredOutputViewModel wiredOutputViewModel)
            {
                _context.ObservableDevice.WiredOutputs.Remove(wiredOutputViewModel.Output);
            }
            else if (viewModel is RemoteControllerViewModel remoteControllerViewModel)
            {
                _context.ObservableDevice.RemoteControllers.Remove(remoteControllerViewModel.RemoteController);
            }
            else if (viewModel is SmartTagPastilleViewModel smartTagPastilleViewModel)
            {
                _context.ObservableDevice.SmartTags.Remove(smartTagPastilleViewModel.SmartTag);
            }

            return true;
        }

        /// <summary>
        /// A line id counts as free only when no wireless input, wired input, wireless output (by
        /// device number) or smart-device input (by LineIn) uses it; wireless outputs and inputs
        /// share this line numbering.
        /// </summary>
        private bool IsTEOLBLineAvailable(int id)
        {
            //Wireless
            return !_context.ObservableDevice.WirelessInputs.Any(wi => wi.Id == id) &&
                   //Wired
                   !_context.ObservableDevice.WiredInputs.Any(wi => wi.Id == id) &&
                   //Wireless output
                   !_context.ObservableDevice.WirelessOutputs.Any(wo =>
                       wo.WirelessDevice.Number == id) &&
                   //Smart devices
                   !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(sd => sd.LineIn == id);
        }

        /// <summary>
        /// Takes out the partner wired input (id ± 8) from the context and both lists and clears
        /// the link; if no partner view model exists, nothing changes and the link is left as is.
        /// </summary>
        private void RemoveConnectedTEOL(WiredInputViewModel wiredInputViewModel)
        {
            var wiredZoneDiff = wiredInputViewModel.Input.Id < WiredZonesCount ?
                WiredZonesCount : -WiredZonesCount;
            var idConnectedTEOL = wiredInputViewModel.Input.Id + wiredZoneDiff;

            var model = _zonesAndDevicesViewModels.OfType<WiredInputViewModel>().FirstOrDefault(wi => wi.Input.Id == idConnectedTEOL);
            if (model != null)
            {
                _context.ObservableDevice.WiredInputs.Remove(model.Input);
                model.Dispose();
                // Sorted list before master list, for the same reason as in
                // RemoveSingleElementCommand.
                _zonesAndDevicesViewModelsSorted.Remove(model);
                _zonesAndDevicesViewModels.Remove(model);
                model = null;

                wiredInputViewModel.UpdateConnectedTEOL(null);
            }
        }

        public async void AddZoneOrDeviceCommand()
        {
            // The dialog validates serial numbers through IsCorrectDeviceType and opens on the
            // last used line type; its returned value is not used here, as additions are handled
            // in AddZoneOrDevice on NewZoneOrDeviceMessage.
            var addZoneOrDeviceDialogViewModel = (AddZoneOrDeviceDialogBaseViewModel)Mvx.IoCProvider.Resolve<IAddZoneOrDeviceDialogViewModel>();
            addZoneOrDeviceDialogViewModel.IsCorrectWirelessDeviceType = IsCorrectDeviceType;
            await _navigationService.Navigate<AddZoneOrDeviceDialogBaseViewModel.DeviceLineType, NewZoneOrDevice>(addZoneOrDeviceDialogViewModel, _lastDeviceLineType);
        }

        /// <summary>
        /// Turns the dialog result into a model, observable and view model for its kind, adds it to
        /// the context, and selects it.
        /// </summary>
        private void AddZoneOrDevice(NewZoneOrDeviceMessage message)
        {
            BaseViewModel initializedViewModel = null;
            NewZoneOrDevice newDevice = message.NewZoneOrDevice;

            if (newDevice is NewWiredInput newWiredInput)
            {
                // A wired zone of 8 or more whose primary (number - 8) exists becomes a TEOL mode
                // change on that primary instead of a standalone input: zone 12 turns input 4 into
                // TEOL with the new name.
                if (newWiredInput.ZoneNumber >= WiredZonesCount)
                {
                    var inputToUpdate = _zonesAndDevicesViewModels.OfType<WiredInputViewModel>()
                        .FirstOrDefault(el => el.Input.Id == newWiredInput.ZoneNumber - WiredZonesCount);
                    if (inputToUpdate != null)
                    {
                        _messenger.Publish(new InputModeChangedMessage(inputToUpdate)
                        {
                            ToMode = InputMode.TEOL,
                            InputElement = inputToUpdate,
                            Name = newWiredInput.Name
                        });

                        return;
                    }
                }

                // Otherwise a plain wired input is created with the zone number as its id.
                var validatedModel = InputFactory.GetTalrolorWiredInput((short)newWiredInput.ZoneNumber);
                validatedModel.Name = newWiredInput.Name;
                var validatedObservableModel =
                    new TalrolorWiredInputObservable(validatedModel);
                initializedViewModel = AddInitializableElement<WiredInputViewModel, TalrolorWiredInputObservable>(validatedObservableModel, true);

                _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.WiredInput;
            }
            else if (message.NewZoneOrDevice is NewWiredOutput newWiredOutput)
            {
                var outputModel = OutputFactory.GetTalrolorWiredOutput(newWiredOutput.OutputNumber);
                outputModel.Name = newWiredOutput.Name;
                var outputObservableModel = new TalrolorWiredOutputObservable(_context.CurrentContext, outputModel);
                initializedViewModel = AddInitializableElement<WiredOutputViewModel, TalrolorWiredOutputObservable>(outputObservableModel, true);

                _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.WiredOutput;
            }
            else if (message.NewZoneOrDevice is NewWirelessDevice newWirelessDevice)
            {
                // Resolves the device kind from the serial number alone (no sync values); an
                // unknown serial adds nothing.
                var wirelessDevice = _wirelessDeviceService.GetDeviceInstance(newWirelessDevice.SerialNumber, null, 0);

                if (wirelessDevice == null)
                {
                    return;
                }

                if (newWirelessDevice is NewWirelessInput newWirelessInput)
                {
                    // The zone number becomes the device's line number, which IsTEOLBLineAvailable
                    // and the pairing lookups compare against.
                    wirelessDevice.Number = (uint)newWirelessInput.ZoneNumber;

                    if (_wirelessDeviceService.IsKeypad(wirelessDevice))
                    {
                        var newWirelessKeypad = newWirelessDevice as NewWirelessKeypad;
                        var keypadModel = InputFactory.GetWirelessKeypad(wirelessDevice);
                        keypadModel.Name = newWirelessInput.Name;

                        //Assign partition
                        if (newWirelessKeypad.Partition != WirelessKeypadObservable.UnassignedPartition)
                        {
                            // Partitions are stored 1-based in the dialog and 0-based here:
                            // partition 2 sets index 1.
                            var keypadPartitionsIndex = (short)(newWirelessKeypad.Partition - 1);
                            keypadModel.Partitions[keypadPartitionsIndex] = true;
                        }

                        var keypadObservableModel =
                            WirelessInputObservableFactory.GetWirelessKeypadObservable(keypadModel);

                        initializedViewModel = AddInitializableElement<WirelessKeypadViewModel, WirelessKeypadObservable>(keypadObservableModel, true);

                        _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.Wireless;
                    }
                    else
                    {
                        var inputModel = InputFactory.GetWirelessInput(wirelessDevice);
                        inputModel.Name = newWirelessInput.Name;

                        // Detectors with a LED and this magnetic contact type get those input
                        // options switched on by default.
                        if (wirelessDevice is IDetectorWithLED) { inputModel.SignalAlarmWithLED = true; }

                        if (wirelessDevice is Mc30MagneticContact) { inputModel.VeryFrequentAlarms = true; }

                        var inputObservableModel =
                            WirelessInputObservableFactory.GetWirelessInputObservable(inputModel);

                        initializedViewModel = AddInitializableElement<WirelessInputViewModel, WirelessInputObservable>(inputObservableModel, true);

                        _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.Wireless;
                    }
                }
                else if (newWirelessDevice is NewWirelessOutput newWirelessOutput)
                {
                    wirelessDevice.Number = (uint)newWirelessOutput.ZoneNumber;

                    var outputModel = OutputFactory.GetWirelessOutput(wirelessDevice);
                    outputModel.Name = newWirelessOutput.Name;
                    // Wireless outputs carry both a line number (Number) and an output slot (Id).
                    outputModel.Id = newWirelessOutput.OutputNumber;
                    var outputObservableModel = new TalrolorWirelessOutputObservable(_context.CurrentContext, outputModel);
                    initializedViewModel = AddInitializableElement<WirelessOutputViewModel, TalrolorWirelessOutputObservable>(outputObservableModel, true);

                    _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.Wireless;

                }
                else if (newWirelessDevice is NewWirelessSmartTag newWirelessSmartTag)
                {
                    wirelessDevice.Number = (uint)newWirelessSmartTag.ZoneNumber;

                    var model = SmartTagFactory.GetSmartTag(wirelessDevice);
                    model.User = newWirelessSmartTag.User;

                    var observableModel = SmartTagObservableFactory.GetSmartTagObservable(_context.ObservableDevice.Users, model);
                    initializedViewModel = AddInitializableElement<SmartTagPastilleViewModel, SmartTagObservable>(observableModel, true);

                    _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.Wireless;
                }
                else if (newWirelessDevice is NewWirelessRemoteController newWirelessRemoteController)
                {
                    wirelessDevice.Number = (uint)newWirelessRemoteController.ZoneNumber;

                    var model = RemoteControllerFactory.GetRemoteController(wirelessDevice, _context.ObservableDevice.Type);
                    model.User = newWirelessRemoteController.User;

                    var observableModel = new RemoteControllerObservable(model, _context.ObservableDevice.Users);
                    initializedViewModel = AddInitializableElement<RemoteControllerViewModel, RemoteControllerObservable>(observableModel, true);

                    _lastDeviceLineType = AddZoneOrDeviceDialogBaseViewModel.DeviceLineType.Wireless;
                }
            }
            else
            {
                return;
            }

            // Null means the id was already in use and nothing was added.
            if (initializedViewModel != null)
            {
                AddedItem = true;
                // The Add event has already rebuilt the filtered list, so the new item is normally
                // found; if not, row 1 is selected.
                int newSelectedIndex = ZonesAndDevicesViewModelsSortedAndFiltered.IndexOf(initializedViewModel);

                SelectedIndex = newSelectedIndex >= 0 ? newSelectedIndex : 1;
            }
        }

        /// <summary>
        /// Checks that the current connection supports detection, lets the user capture frames,
        /// then adds one item per detected device; errors appear as a snackbar alert.
        /// </summary>
        public async void DetectDeviceCommand()
        {
            try
            {
                var appConfig = _appConfigurationService.GetConnectionType();
                if (!_wirelessDeviceService.WirelessDeviceDetectionSupported(appConfig))
                {
                    throw new WirelessDeviceDetectionException(Resource.WirelessDeviceDetectionNotSupperted);
                }

                var detectDeviceDialog = Mvx.IoCProvider.IoCConstruct<DetectWirelessDeviceDialogViewModel>();
                detectDeviceDialog.IsCorrectWirelessDeviceType = IsCorrectDeviceType;
                var keeloqFrame = await _navigationService.Navigate<List<KeeloqFrameSBase>>(detectDeviceDialog);

                // A null list means the dialog was dismissed.
                if (keeloqFrame == null)
                {
                    return;
                }

                foreach (KeeloqFrameSBase frame in keeloqFrame)
                {
                    // Sync and resync values from the frame are passed on; a frame that yields no
                    // device stops the loop, so later frames in the list are not added.
                    var wirelessDevice = _wirelessDeviceService.GetDeviceInstance(frame.SerialNumber, frame.Sync, frame.ReSync);

                    if (wirelessDevice == null)
                    {
                        return;
                    }

                    // Classification order is input, output, smart tag, remote controller; a
                    // device matching none of them is skipped.
                    if (_wirelessDeviceService.IsInput(wirelessDevice))
                    {
                        AddWirelessInput(wirelessDevice);
                        continue;
                    }

                    if (_wirelessDeviceService.IsOutput(wirelessDevice))
                    {
                        AddWirelessOutput(wirelessDevice);
                        continue;
                    }

                    if (_wirelessDeviceService.IsSmartTag(wirelessDevice))
                    {
                        AddSmartTag(wirelessDevice);
                        continue;
                    }

                    if (_wirelessDeviceService.IsRemoteController(wirelessDevice))
                    {
                        AddRemoteController(wirelessDevice);
                        continue;
                    }
                }
            }
            catch (WirelessDeviceException e)
            {
                _messenger.Publish(
                    new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
            catch (WirelessDeviceDetectionException e)
            {
                _messenger.Publish(
                    new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        /// <summary>
        /// Validation callback for the dialogs: ErrorMessage set with DeviceIsSupported still true
        /// means wrong type or duplicate, DeviceIsSupported false means the current device type
        /// cannot use it.
        /// </summary>
        private ValidateDeviceTypeResult IsCorrectDeviceType(WirelessDevice wirelessDevice, bool isSerialComplete)
        {
            var result = new ValidateDeviceTypeResult { DeviceIsSupported = true };
            var fromAddModal = false;
            // A null device gets the wrong-type message but stays flagged as supported.
            if (wirelessDevice == null)
            {
                result.ErrorMessage = Resource.WrongDeviceType;
                return result;
            }

            if (_wirelessDeviceService.IsInput(wirelessDevice))
            {
                // Duplicates are checked only once the serial is complete, matching by serial
                // number within the same kind's context collection.
                if (isSerialComplete && _context.ObservableDevice.WirelessInputs.Count(e =>
                        e is WirelessInputObservable a &&
                        a.WirelessDevice.SerialNumber == wirelessDevice.SerialNumber) > 0)
                {
                    result.ErrorMessage = Resource.WirelessDeviceWithThisSerialNumberAlreadyExists;
                    result.DeviceAlreadyExists = true;
                }
            }
            else if (_wirelessDeviceService.IsOutput(wirelessDevice))
            {
                if (isSerialComplete && _context.ObservableDevice.WirelessOutputs.Count(e =>
                        e is TalrolorWirelessOutputObservable a &&
                        a.WirelessDevice.SerialNumber == wirelessDevice.SerialNumber) > 0)
                {
                    result.ErrorMessage = Resource.WirelessDeviceWithThisSerialNumberAlreadyExists;
                    result.DeviceAlreadyExists = true;
                }
            }
            else if (_wirelessDeviceService.IsSmartTag(wirelessDevice))
            {
                if (isSerialComplete && _context.ObservableDevice.SmartTags.Count(e =>
                        e is SmartTagObservable a &&
                        a.WirelessDevice.SerialNumber == wirelessDevice.SerialNumber) > 0)
                {
                    result.ErrorMessage = Resource.WirelessDeviceWithThisSerialNumberAlreadyExists;
                    result.DeviceAlreadyExists = true;
                }
            }
            else if (_wirelessDeviceService.IsRemoteController(wirelessDevice))
            {
                if (isSerialComplete && _context.ObservableDevice.RemoteControllers.Count(e =>
                        e is RemoteControllerObservable a &&
                        a.WirelessDevice.SerialNumber == wirelessDevice.SerialNumber) > 0)
                {
                    result.ErrorMessage = Resource.WirelessDeviceWithThisSerialNumberAlreadyExists;
                    result.DeviceAlreadyExists = true;
                }
            }
            else
            {
                // An unrecognised kind skips the compatibility check below, so its wrong-type
                // message is kept.
                fromAddModal = true;
                result.ErrorMessage = Resource.WrongDeviceType;
            }

            // Compatibility is checked last and overwrites any duplicate message set above.
            if (!fromAddModal && !wirelessDevice.AvailableDevices.Contains(_context.CurrentContext.Type))
            {
                result.ErrorMessage = string.Format(Resource.DeviceNotSupported, _context.CurrentContext.Type.ToString());
                result.DeviceIsSupported = false;
            }

            return result;
        }

        /// <summary>
        /// Disposes every child and starts a new empty master list; the sorted and filtered copies
        /// keep their old items until the next refilter.
        /// </summary>
        private void Clear()
        {
            foreach (var item in _zonesAndDevicesViewModels)
            {
                item.Dispose();
            }

            CreateObservableCollections();
            SelectedItem = null;
        }

        /// <summary>
        /// Rebuilds the whole list from the context for a newly loaded configuration, with sorting
        /// suppressed so the list is ordered once at the end.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            _suppressSorting = true;
            Clear();
            IObservableDevice device = _context.ObservableDevice;
            Support = _context.CurrentContext.Properties.Support;

            // Keypads are tested first so they get the keypad view model; other wireless input
            // types not matching either branch are skipped.
            foreach (var input in device.WirelessInputs)
            {
                if (input is WirelessKeypadObservable keypadInput)
                {
                    // No updateContext here: these objects already live in the context and adding
                    // them again would duplicate them.
                    AddInitializableElement<WirelessKeypadViewModel, WirelessKeypadObservable>(keypadInput);
                }
                else if (input is WirelessInputObservable wirelessInput)
                {
                    AddInitializableElement<WirelessInputViewModel, WirelessInputObservable>(wirelessInput);
                }
            }

            // Cast throws if the context holds an output of another type.
            foreach (var output in device.WirelessOutputs.Cast<TalrolorWirelessOutputObservable>())
            {
                AddInitializableElement<WirelessOutputViewModel, TalrolorWirelessOutputObservable>(output);
            }

            foreach (var smartTag in device.SmartTags.Cast<SmartTagObservable>())
            {
                AddInitializableElement<SmartTagPastilleViewModel, SmartTagObservable>(smartTag);
            }

            foreach (var remoteController in device.RemoteControllers.Cast<RemoteControllerObservable>())
            {
                AddInitializableElement<RemoteControllerViewModel, RemoteControllerObservable>(remoteController);
            }

            foreach (var wiredInput in device.WiredInputs.Cast<TalrolorWiredInputObservable>())
            {
                AddInitializableElement<WiredInputViewModel, TalrolorWiredInputObservable>(wiredInput);
            }

            foreach (var wiredOutput in device.WiredOutputs.Cast<TalrolorWiredOutputObservable>())
            {
                AddInitializableElement<WiredOutputViewModel, TalrolorWiredOutputObservable>(wiredOutput);
            }

            _suppressSorting = false;
            // A synthetic Reset runs the full reorder path: sort, group and TEOL links.
            OnZonesAndDevicesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            SelectedIndex = -1;
            SelectedItem = null;

            // With selection reset to -1, ViewAppearing selects the second row when more than one
            // item exists.
            ViewAppearing();
        }

        /// <summary>
        /// Auto-assigns a detected wireless output the next free wireless line number and the first
        /// empty output slot, then adds it to the context.
        /// </summary>
        private void AddWirelessOutput(WirelessDevice wirelessDevice)
        {
            try
            {
                // Outputs take their line from the same pool as wireless inputs.
                wirelessDevice.Number = _inputService.GetAvailableWirelessLineId();

                var output = OutputFactory.GetWirelessOutput(wirelessDevice);
                var firstEmptyOutput = _wirelessDeviceService.GetOutputFirstEmptyLineNumber();

                output.Id = firstEmptyOutput;
                var observableOutput = new TalrolorWirelessOutputObservable(_context.CurrentContext, output);

                AddInitializableElement<WirelessOutputViewModel, TalrolorWirelessOutputObservable>(observableOutput, true);
            }
            catch (WirelessDeviceException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
            catch (MissingFieldException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        /// <summary>
        /// Auto-assigns a detected input the next free wireless line; keypads also get the first
        /// default partition no other keypad uses.
        /// </summary>
        private void AddWirelessInput(WirelessDevice wirelessDevice)
        {
            try
            {
                var wirelessLineId = _inputService.GetAvailableWirelessLineId();
                wirelessDevice.Number = wirelessLineId;

                if (_wirelessDeviceService.IsKeypad(wirelessDevice))
                {
                    var keypad = InputFactory.GetWirelessKeypad(wirelessDevice);
                    var observableKeypad =
                        WirelessInputObservableFactory.GetWirelessKeypadObservable(keypad);

                    var ds = _context.TalrolorObservableDevice;
                    // Set difference of default partitions and partitions already used by keypads:
                    // defaults {1, 2, 3} with 1 in use leaves {2, 3}, so 2 is assigned; with none
                    // free, no partition is set.
                    var usedPartitions = ds.WirelessInputs.OfType<WirelessKeypadObservable>()
                        .Where(k => k.UsedPartition != UnassignedPartition).Select(k => k.UsedPartition);
                    var allPartitions = ds.Partitions.Where(p => p.IsDefault).Select(p => p.Id);
                    var firstEmptyPartition = allPartitions.Except(usedPartitions);
                    if (firstEmptyPartition.Any())
                    {
                        observableKeypad.Partitions.Add(firstEmptyPartition.First(), true);
                    }

                    AddInitializableElement<WirelessKeypadViewModel, WirelessKeypadObservable>(observableKeypad, true);
                }
                else
                {
                    var input = InputFactory.GetWirelessInput(wirelessDevice);

                    if (wirelessDevice is IDetectorWithLED) { input.SignalAlarmWithLED = true; }

                    if (wirelessDevice is Mc30MagneticContact) { input.VeryFrequentAlarms = true; }

                    var observableInput = WirelessInputObservableFactory.GetWirelessInputObservable(input);

                    AddInitializableElement<WirelessInputViewModel, WirelessInputObservable>(observableInput, true);
                }
            }
            catch (WirelessDeviceException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        private void AddSmartTag(WirelessDevice wirelessDevice)
        {
            try
            {
                // Smart tags and remote controllers number from their own services, not the
                // wireless line pool.
                wirelessDevice.Number = _smartTagService.GetFirstIndex();
                var smartTag = SmartTagFactory.GetSmartTag(_context.ObservableDevice.Users, wirelessDevice);
                var observableSmartTag = SmartTagObservableFactory.GetSmartTagObservable(_context.ObservableDevice.Users, smartTag);

                AddInitializableElement<SmartTagPastilleViewModel, SmartTagObservable>(observableSmartTag, true);
            }
            catch (MissingFieldException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        private void AddRemoteController(WirelessDevice wirelessDevice)
        {
            try
            {
                wirelessDevice.Number = _remoteControllerService.GetFirstIndex();
                var remoteController = RemoteControllerFactory.GetRemoteController(wirelessDevice, _context.ObservableDevice.Type);
                var observableRemoteController = new RemoteControllerObservable(remoteController, _context.ObservableDevice.Users);

                AddInitializableElement<RemoteControllerViewModel, RemoteControllerObservable>(observableRemoteController, true);
            }
            catch (MissingFieldException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        /// <summary>
        /// Reports whether the context already holds an element of the same kind with this Id;
        /// unknown element types report false.
        /// </summary>
        private bool CheckIfIdUsed(object element)
        {
            if (element is WirelessInputObservable wirelessInput)
            {
                return _context.ObservableDevice.WirelessInputs.Any(e => e.Id == wirelessInput.Id);
            }

            if (element is TalrolorWirelessOutputObservable wirelessOutput)
            {
                return _context.ObservableDevice.WirelessOutputs.Any(e => e.Id == wirelessOutput.Id);
            }

            if (element is RemoteControllerObservable remoteController)
            {
                return _context.ObservableDevice.RemoteControllers.Any(e => e.Id == remoteController.Id);
            }

            if (element is SmartTagObservable smartTag)
            {
                return _context.ObservableDevice.SmartTags.Any(e => e.Id == smartTag.Id);
            }

            if (element is TalrolorWiredInputObservable inputObservable)
            {
                return _context.ObservableDevice.WiredInputs.Any(e => e.Id == inputObservable.Id);
            }

            if (element is TalrolorWiredOutputObservable outputObservable)
            {
                return _context.ObservableDevice.WiredOutputs.Any(e => e.Id == outputObservable.Id);
            }

            return false;
        }

        /// <summary>
        /// Creates and initialises the view model for an observable, subscribes its Reorder event
        /// and adds it to the master list; with updateContext it first refuses duplicate ids
        /// (returning null) and adds the observable to the context.
        /// </summary>
        private BaseViewModel AddInitializableElement<TViewModel, TObservable>(TObservable element, bool updateContext = false)
            where TViewModel : class, IInitializableViewModel<TObservable>, IOrderedViewModel
            where TObservable : class
        {
            if (updateContext && CheckIfIdUsed(element))
            {
                return null;
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<TViewModel>();
            viewModel.Initialize(element);

            // The context is updated before the master list, because the Add event re-sorts and
            // recomputes TEOL links, which read the context.
            if (updateContext)
            {
                if (element is WirelessInputObservable wirelessInput)
                {
                    _context.ObservableDevice.WirelessInputs.Add(wirelessInput);
                }
                else if (element is TalrolorWirelessOutputObservable wirelessOutput)
                {
                    _context.ObservableDevice.WirelessOutputs.Add(wirelessOutput);
                }
                else if (element is RemoteControllerObservable remoteController)
                {
                    _context.ObservableDevice.RemoteControllers.Add(remoteController);
                }
                else if (element is SmartTagObservable smartTag)
                {
                    _context.ObservableDevice.SmartTags.Add(smartTag);
                }
                else if (element is TalrolorWiredInputObservable wiredInput)
                {
                    _context.ObservableDevice.WiredInputs.Add(wiredInput);
                }
                else if (element is TalrolorWiredOutputObservable wiredOutput)
                {
                    _context.ObservableDevice.WiredOutputs.Add(wiredOutput);
                }
            }

            viewModel.Reorder += OnReorder;
            // This Add raises CollectionChanged, which re-sorts and refilters unless sorting is
            // suppressed.
            _zonesAndDevicesViewModels.Add(viewModel as BaseViewModel);

            return viewModel as BaseViewModel;
        }

        /// <summary>
        /// Finds the view model wrapping the given observable by reference in the filtered list and
        /// selects it; an unmatched item changes nothing.
        /// </summary>
        public void SelectListItem(object item)
        {
            BaseViewModel viewModel = null;

            if (item is WirelessInputObservable wirelessInput)
            {
                // A wireless input observable may belong to a plain input or a keypad view model,
                // so both are tried.
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<WirelessInputViewModel>().FirstOrDefault(wi => wi.Input == wirelessInput);
                if (viewModel == null)
                {
                    viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<WirelessKeypadViewModel>().FirstOrDefault(wi => wi.Input == wirelessInput);
                }
            }
            else if (item is TalrolorWiredInputObservable wiredInput)
            {
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<WiredInputViewModel>().FirstOrDefault(wi => wi.Input == wiredInput);
            }
            else if (item is TalrolorWirelessOutputObservable wirelessOutput)
            {
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<WirelessOutputViewModel>().FirstOrDefault(wo => wo.Output == wirelessOutput);
            }
            else if (item is TalrolorWiredOutputObservable output)
            {
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<WiredOutputViewModel>().FirstOrDefault(wo => wo.Output == output);
            }
            else if (item is SmartTagObservable smartTag)
            {
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<SmartTagPastilleViewModel>().FirstOrDefault(st => st.SmartTag == smartTag);
            }
            else if (item is RemoteControllerObservable remote)
            {
                viewModel = _zonesAndDevicesViewModelsSortedAndFiltered.OfType<RemoteControllerViewModel>().FirstOrDefault(rc => rc.RemoteController == remote);
            }

            if (viewModel != null)
            {
                ChangeSelectedItem(viewModel);
            }
        }

        /// <summary>
        /// Rewrites the device from the view models: its collections are emptied, each child that
        /// updates context writes itself back, then memory-map slots no view model claims are
        /// reset.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            IObservableDevice observableDevice = _context.ObservableDevice;

            if (device is ITalrolorDevice talrolorDevice)
            {
                talrolorDevice.WirelessInputs.Clear();
                talrolorDevice.WirelessOutputs.Clear();
                talrolorDevice.SmartTags.Clear();
                talrolorDevice.RemoteControllers.Clear();
            }

            // Wired collections are cleared for every device type; wireless, tag and remote
            // collections only for the device type that has them.
            device?.WiredInputs.Clear();
            device?.WiredOutputs.Clear();

            foreach (var updatableElement in _zonesAndDevicesViewModels.OfType<IContextUpdater>())
            {
                updatableElement.UpdateContext(device);
            }

            //Clear inputs from memory map
            for (short index = 0; index < device.Counts.WiredInputs + device.Counts.WirelessInputs; index++)
            {
                if (!_zonesAndDevicesViewModels.Any(e =>
                    e is WirelessInputViewModel a && a.Input.Id == index) &&
                    !_zonesAndDevicesViewModels.Any(e =>
                        e is WiredInputViewModel a && a.Input.Id == index))
                {
                    if (!device.Properties.Support.WirelessSirenWithZones ||
                        !_zonesAndDevicesViewModels.Any(e => e is WirelessOutputViewModel a && a.Output.WirelessDevice.Number == index))
                    {
                        if (!_zonesAndDevicesViewModels.Any(e => e is WirelessKeypadViewModel a && a.Input.Id == index) &&
                            !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(e => e.LineIn == index))
                        {
                            // Sensitivity is reset only for wired indices.
                            if (index < device.Counts.WiredInputs)
                            {
                                _memoryMapService.SetParam<TalrolorInputSensitivity>(device.Config, 0, index);
                            }

                            _memoryMapService.SetParam<TalrolorInputDelay>(device.Config, 0, index);
                            _memoryMapService.SetParam<TalrolorInputOptions>(device.Config, 0, index);
                            // Wired indices get mode 0 and wireless ones 64: with 16 wired inputs,
                            // index 20 gets 64.
                            _memoryMapService.SetParam<TalrolorInputMode>(device.Config, (byte)(index < device.Counts.WiredInputs ? 0 : 64), index);
                            _memoryMapService.SetParam<TalrolorInputResponseType>(device.Config, 0, index);
                            _memoryMapService.SetParam<TalrolorInputInterlockingDisruptions>(device.Config, 0, index);
                            _memoryMapService.SetParam<TalrolorInputName>(device.Config, "", index);

                            // Options are read back after the zero write and marked disabled, so a
                            // cleared input ends up switched off.
                            var inputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, index);
                            inputOptions.IsDisabled = true;
                            _memoryMapService.SetParam(device.Config, inputOptions);
                        }
                    }
                }
            }

            //Clear wireless outputs from memory map
            for (short index = 0; index < device.Counts.WirelessOutputs; index++)
            {
                // Wireless output slots are matched by output Id, not by line number.
                if (!_zonesAndDevicesViewModels.Any(e => e is WirelessOutputViewModel a && a.Output.Id == index))
                {
                    _memoryMapService.SetParam<TalrolorWirelessOutputOptions>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorWirelessOutputDuration>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorWirelessOutputType>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorWirelessOutputName>(device.Config, "", index);

                    // The options are re-read and written back unchanged, unlike wired outputs and
                    // inputs, which are also disabled.
                    var wirelessOutputOptions = _memoryMapService.GetParam<TalrolorWirelessOutputOptions>(device.Config, index);
                    _memoryMapService.SetParam(device.Config, wirelessOutputOptions);
                }
            }

            //Clear wired outputs from memory map
            for (short index = 0; index < device.Counts.WiredOutputs; index++)
            {
                if (!_zonesAndDevicesViewModels.Any(e => e is WiredOutputViewModel a && a.Output.Id == index))
                {
                    _memoryMapService.SetParam<TalrolorOutputOptions>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorOutputDuration>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorOutputType>(device.Config, 0, index);
                    _memoryMapService.SetParam<TalrolorOutputName>(device.Config, "", index);

                    var outputOptions = _memoryMapService.GetParam<TalrolorOutputOptions>(device.Config, index);
                    outputOptions.IsDisabled = true;
                    _memoryMapService.SetParam(device.Config, outputOptions);
                }
            }

            //Clear remote controllers from memory map
            var size = observableDevice.Counts.RemoteControllers;
            // The capacity argument only presizes the dictionary; every key is filled explicitly
            // below.
            var rcDictionary = new Dictionary<uint, bool>(size);

            for (uint i = 0; i < size; ++i)
            {
                rcDictionary[i] = false;
            }

            foreach (var item in observableDevice.RemoteControllers)
            {
                rcDictionary[item.Id] = true;
            }

            for (uint i = 0; i < size; ++i)
            {
                if (!rcDictionary[i])
                {
                    //Clear addresses
                    var userNumber = _memoryMapService.GetParam<TalrolorRemoteControllerUserNumber>(device.Config, (int)i);
                    // Free slots lose their user assignment and get default buttons: Arm, Disarm,
                    // SilentAlarm and Alarm at positions 0 to 3.
                    userNumber.Value = RemoteControllerFactory.NotAssigned;
                    _memoryMapService.SetParam(device.Config, userNumber);

                    var buttons = _memoryMapService.GetParam<TalrolorRemoteControllerButtons>(device.Config, (int)i);
                    buttons.SetValue(0, (byte)ButtonFunction.Arm.Value);
                    buttons.SetValue(1, (byte)ButtonFunction.Disarm.Value);
                    buttons.SetValue(2, (byte)ButtonFunction.SilentAlarm.Value);
                    buttons.SetValue(3, (byte)ButtonFunction.Alarm.Value);
                    _memoryMapService.SetParam(device.Config, buttons);
                }
            }

            _logger.Info($"{this} updated context");
        }
    }
}
