/*
 * Keeps one list of wired input and wired output transmitter view models for the loaded
 * configuration, shows it, lets the user pick an item, and writes the items back to a device. A
 * new-configuration message rebuilds the list from the observable device. After an add or reset,
 * the list is re-sorted with inputs first, then outputs, each by order key, and every item's group
 * is rebuilt; after a remove, only the groups are rebuilt. UpdateContext lets each item write
 * itself into the device and then rebuilds the phone-number parameters from the outputs. The
 * _suppressSorting flag holds back sorting during bulk loads so it runs once at the end.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using AppMessages = Application.Core.MvvmApp.Messages;
using System.Collections.Specialized;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class InputsOutputsTransmitterViewModel : BaseViewModel, IContextUpdater, IListItemSelector
    {
        #region Variables & Properties
        private BaseViewModel _selectedItem;
        private int _selectedIndex;
        private ObservableCollection<BaseViewModel> _inputsOutputsViewModels;
        private readonly IDataContext _context;
        private readonly IMemoryMapService _memoryMapService;

        /// <summary>
        /// While true, collection changes and Reorder events are ignored; Initialize sets it around
        /// its bulk add and then raises one Reset itself.
        /// </summary>
        bool _suppressSorting;
        public BaseViewModel SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }
        public int SelectedIndex
        {
            get => _selectedIndex;
            // Every assignment also updates SavedIndex, including the -1 written when nothing is
            // selected.
            set
            {
                SavedIndex = value;
                SetProperty(ref _selectedIndex, value);
            }
        }

        public ObservableCollection<BaseViewModel> InputsOutputsViewModels
        {
            get => _inputsOutputsViewModels;
            set => SetProperty(ref _inputsOutputsViewModels, value);
        }

        public int SavedIndex { get; set; }
        public bool IsMultiList { get; set; }
        public DeviceSupportedProperties Support { get; set; }

        public override string Title => Resource.InputsOutputs;
        #endregion

        public InputsOutputsTransmitterViewModel(IDataContext context, IMemoryMapService memoryMapService)
        {
            _context = context;
            _memoryMapService = memoryMapService;
            // -1 stands for no selection; Initialize writes it again after each reload.
            SelectedIndex = -1;

            CreateObservableCollections();
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<PartitionsChangedMessage>(PartitionsChanged));
        }
        private void PartitionsChanged(PartitionsChangedMessage obj) => ViewAppearing();
        /// <summary>
        /// Picks the view model to show: a single BaseViewModel is refreshed and navigated to; a
        /// collection is filtered to its BaseViewModel items. Exactly one item navigates to that
        /// item, while none or several clear SelectedItem without navigating. For example, a
        /// selection of two view models and one other object gives two matches, so nothing is
        /// shown.
        /// </summary>
        public async void SetContentCommand(object viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            //Mutual exclusion menu for inputs / outputs
            if (viewModel is BaseViewModel model)
            {
                model.ViewAppearing();
                await _navigationService.Navigate(model);
            }
            else
            {
                IEnumerable<BaseViewModel> models = ((ICollection<object>)viewModel).Where(e => e is BaseViewModel).Cast<BaseViewModel>();
                if (models.Any())
                {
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

        /// <summary>
        /// The handler is attached only here, so it covers the collection created by this call.
        /// </summary>
        private void CreateObservableCollections()
        {
            _inputsOutputsViewModels = new ObservableCollection<BaseViewModel>();
            _inputsOutputsViewModels.CollectionChanged += OnInputsOutputsChanged;
        }

        /// <summary>
        /// Refreshes this view and then each child; a partitions-changed message goes through here
        /// too.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            foreach (var io in InputsOutputsViewModels)
            {
                io.ViewAppearing();
            }
        }

        /// <summary>
        /// Remove only rebuilds groups, because removing keeps the order. Add, Reset and other
        /// actions sort first, then rebuild groups.
        /// </summary>
        private void OnInputsOutputsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_suppressSorting)
                return;

            if (e.Action == NotifyCollectionChangedAction.Remove)
                UpdateFilteredCollection();
            else
                OnReorder();
        }
        /// <summary>
        /// Every item must implement IGroupedModel, since both the Cast and the 'as' cast rely on
        /// it. Each item gets a new ModelGroup with its own id and title plus the distinct ids of
        /// all items. For example, group ids 1, 1, 2 give each item the id list {1, 2}.
        /// </summary>
        private void UpdateFilteredCollection()
        {
            IEnumerable<long> distinctGroups = _inputsOutputsViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct();

            for (int i = 0; i < _inputsOutputsViewModels.Count; i++)
            {
                IGroupedModel groupedModelViewModel = _inputsOutputsViewModels[i] as IGroupedModel;
                groupedModelViewModel.Group = new ModelGroup(groupedModelViewModel.Group.GroupId, groupedModelViewModel.Group.GroupTitle, distinctGroups);
            }

            // Going through the property raises change notification for the view and also points
            // _inputsOutputsViewModels at this new copy.
            InputsOutputsViewModels = new ObservableCollection<BaseViewModel>(_inputsOutputsViewModels);
        }
        /// <summary>
        /// Builds a child view model through the IoC container and initializes it with the
        /// observable. With updateContext, an observable whose Id is already on the device is
        /// rejected with null, and otherwise it is also added to the device's wired inputs or
        /// outputs. The child's Reorder event is hooked so that changing its order key re-sorts the
        /// list.
        /// </summary>
        private BaseViewModel AddInitializableElement<TViewModel, TObservable>(TObservable element, bool updateContext = false) where TViewModel : class, IInitializableViewModel<TObservable>, IOrderedViewModel<uint> where TObservable : class
        {
            if (updateContext && CheckIfIdUsed(element))
                return null;

            var viewModel = Mvx.IoCProvider.IoCConstruct<TViewModel>();
            viewModel.Initialize(element);
            
            if (updateContext)
            {
                if (element is WiredInputTransmitterObservable wiredInputObservable)
                    _context.ObservableDevice.WiredInputs.Add(wiredInputObservable);
                else if (element is WiredOutputTransmitterObservable wiredOutputObservable)
                    _context.ObservableDevice.WiredOutputs.Add(wiredOutputObservable);
            }

            viewModel.Reorder += OnReorder;
            // Adding raises CollectionChanged, which sorts unless _suppressSorting is set.
            _inputsOutputsViewModels.Add(viewModel as BaseViewModel);
            return viewModel as BaseViewModel;
        }

        /// <summary>
        /// Compares Ids only within the same kind, so an input and an output may share an Id. Any
        /// other type counts as unused.
        /// </summary>
        private bool CheckIfIdUsed(object element)
        {
            if (element is WiredInputTransmitterObservable inputObservable)
            {
                return _context.ObservableDevice.WiredInputs.Any(e => e.Id == inputObservable.Id);
            }
            else if (element is WiredOutputTransmitterObservable outputObservable)
            {
                return _context.ObservableDevice.WiredOutputs.Any(e => e.Id == outputObservable.Id);
            }
            return false;
        }

        private void OnReorder()
        {
            if (_suppressSorting)
                return;
            CreateSortedCollection();
            UpdateFilteredCollection();
        }
        /// <summary>
        /// Builds a new collection: inputs by OrderKey, then outputs by OrderKey, and drops items
        /// of any other type. For example, inputs with keys 3 and 1 and an output with key 2 give
        /// input 1, input 3, output 2.
        /// </summary>
        private void CreateSortedCollection()
        {
            IEnumerable<BaseViewModel> inputs = (_inputsOutputsViewModels.Where(e => e is WiredInputTransmitterViewModel).OfType<IOrderedViewModel<uint>>().OrderBy(k => k.OrderKey)).Cast<BaseViewModel>();
            IEnumerable<BaseViewModel> outputs = (_inputsOutputsViewModels.Where(e => e is WiredOutputTransmitterViewModel).OfType<IOrderedViewModel<uint>>().OrderBy(k => k.OrderKey)).Cast<BaseViewModel>();
            IEnumerable<BaseViewModel> sortedInputsOutputsViewModels = inputs.Concat(outputs);
            _inputsOutputsViewModels = new ObservableCollection<BaseViewModel>(sortedInputsOutputsViewModels);
        }

        #region Messages
        /// <summary>
        /// Clears and disposes the old children, then adds one child per device input and output
        /// with sorting suppressed. The single Reset raised afterwards sorts and groups once
        /// instead of once per add.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            _suppressSorting = true;

            Clear();
            var observableDevice = _context.ObservableDevice;
            // Support is taken from the current context on each reload.
            Support = _context.CurrentContext.Properties.Support;

            foreach (WiredInputTransmitterObservable wiredInput in observableDevice.WiredInputs.Cast<WiredInputTransmitterObservable>())
                AddInitializableElement<WiredInputTransmitterViewModel, WiredInputTransmitterObservable>(wiredInput);
            
            foreach (WiredOutputTransmitterObservable wiredOutput in observableDevice.WiredOutputs.Cast<WiredOutputTransmitterObservable>())
                AddInitializableElement<WiredOutputTransmitterViewModel, WiredOutputTransmitterObservable>(wiredOutput);

            _suppressSorting = false;
            OnInputsOutputsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            SelectedIndex = -1;
            SelectedItem = null;

            ViewAppearing();
        }

        /// <summary>
        /// Disposes every child before replacing the collection with an empty one that has the
        /// change handler attached.
        /// </summary>
        private void Clear()
        {
            foreach (BaseViewModel viewModel in _inputsOutputsViewModels)
            {
                viewModel.Dispose();
            }
            CreateObservableCollections();
            SelectedItem = null;
        }
        /// <summary>
        /// Collects matches from each searchable child into one group headed with this view's
        /// title. The group is added to the message even when nothing matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            SearchedElementsGroup searchElementsGroup = new SearchedElementsGroup()
            {
                Header = Title
            };
            foreach (BaseViewModel io in _inputsOutputsViewModels)
            {
                if (io is ISearchViewModel viewModel)
                {
                    viewModel.Search(this, message, searchElementsGroup);
                }
            }
            message.SearchElementsGroups.Add(searchElementsGroup);
        }
        #endregion

        /// <summary>
        /// Empties the device's wired input and output lists so that each child's own UpdateContext
        /// can add its item again. Then it clears the two phone-number parameters and refills them
        /// from outputs that have an activation phone number. Last, it writes both parameters back
        /// into the device configuration.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var _observableDevice = _context.ObservableDevice;
            Application.Core.Domain.MemoryMap.Config configuration = device.Config;

            device?.WiredInputs.Clear();
            device?.WiredOutputs.Clear();

            // Children get true for validates whatever value this method received.
            foreach (var context in _inputsOutputsViewModels.OfType<IContextUpdater>())
            {
                context.UpdateContext(device, true);
            }
            TransmitterWiredInputActivePhoneNumbers activePhoneNumbers = _memoryMapService.GetDtaParam<TransmitterWiredInputActivePhoneNumbers>(configuration);
            DtaParamInPoolStrData phoneNumbersAlarmMessages = _memoryMapService.GetDtaParam<TransmitterWiredInputActivationPhoneNumbers>(configuration);
            activePhoneNumbers.PhoneNumbers.Clear();
            phoneNumbersAlarmMessages.Messages.Clear();

            // Messages and PhoneNumbers get one entry each per matching output, in list order, so
            // the same index in both refers to the same output.
            foreach (var inputOrOutputViewModel in InputsOutputsViewModels)
            {
                if (inputOrOutputViewModel is WiredOutputTransmitterViewModel output && output.Output != null && output.Output.ActivatePhoneNumber != null)
                {
                    phoneNumbersAlarmMessages.Messages.Add(output.Output.ActivatePhoneNumber);
                    activePhoneNumbers.PhoneNumbers.Add(
                        new TransmitterWiredInputActivePhoneNumbers.PhoneNumberOptions
                        {
                            Something1 = 0,
                            Something2 = 1,
                            Something3 = 0,
                            Something4 = 1,
                            OutputId = (byte)output.Output.Id,
                        });
                }
            }

            _memoryMapService.SetDtaParam(configuration, activePhoneNumbers);
            _memoryMapService.SetDtaParam(configuration, phoneNumbersAlarmMessages);

            _logger.Info($"{this} updated context");
        }

        /// <summary>
        /// SetContentCommand is async void and is not awaited, so SelectedIndex is set before
        /// navigation finishes. It is -1 if the view model is not in the list.
        /// </summary>
        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            SetContentCommand(viewModel);
            var position = _inputsOutputsViewModels.IndexOf(viewModel);
            SelectedIndex = position;
        }
        /// <summary>
        /// Maps a device observable to the child that wraps it, using == on the Input or Output
        /// property, then selects it. Unmatched items and other types are ignored.
        /// </summary>
        public void SelectListItem(object item)
        {
            BaseViewModel viewModel = null;
            if (item is WiredInputTransmitterObservable wiredInput)
                viewModel = _inputsOutputsViewModels.OfType<WiredInputTransmitterViewModel>().FirstOrDefault(wi => wi.Input == wiredInput);
            else if (item is WiredOutputTransmitterObservable wiredOutput)
                viewModel = _inputsOutputsViewModels.OfType<WiredOutputTransmitterViewModel>().FirstOrDefault(wi => wi.Output == wiredOutput);
            
            if (viewModel != null)
                ChangeSelectedItem(viewModel);
        }
    }
}
