/*
 * Keeps the list of smart home rule view models for the current device configuration, along with
 * the rule selected beside it. A new-configuration message rebuilds the list from the
 * configuration's rules. The add and remove commands change the list and the configuration's rule
 * collection together. Each collection change refreshes the header and publishes an
 * automation-changed message. The header counts scenes plus rules against the available sectors,
 * and that same total caps adding. UpdateContext clears the target device's rules and then passes
 * that device to each rule view model.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Rules;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.Messages.SmartHome;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartHomeRulesViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
    {
        private ObservableCollection<SmartHomeRuleViewModel> _smartHomeRuleViewModels;
        private readonly IDataContext _context;
        
        private int _selectedIndex;
        private SmartHomeRuleViewModel _selectedRule;

        public ObservableCollection<SmartHomeRuleViewModel> SmartHomeRuleViewModels
        {
            get => _smartHomeRuleViewModels;
            set => SetProperty(ref _smartHomeRuleViewModels, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // SavedIndex mirrors every selection set, including -1 for none.
                SavedIndex = value;
                SetProperty(ref _selectedIndex, value);
            }
        }

        public SmartHomeRuleViewModel SelectedRule
        {
            get => _selectedRule;
            set => SetProperty(ref _selectedRule, value);
        }

        public override string Title => Resource.Rules.ToUpper();

        /// <summary>
        /// Scenes and rules share one limit. For example, 3 scenes and 4 listed rules give 7, which
        /// is compared with SmartHomeAvailableSectors both here in the header and in
        /// AddRuleCommand.
        /// </summary>
        private int _automationsCount => _context.TalrolorObservableDevice.SmartHomeConfiguration.Scenes.Count + SmartHomeRuleViewModels.Count;
        public string HeaderText => $"{Resource.Rules} ({Resource.Automation} {_automationsCount}/{_context.CurrentContext.Counts.SmartHomeAvailableSectors})";

        public bool AddedItem { get; set; }

        public bool RemovedItem { get; set; }

        public int SavedIndex { get; set; }

        public bool IsMultiList { get; set; }

        public SmartHomeRulesViewModel(IDataContext context)
        {
            _context = context;

            CreateCollections();

            // Strong references keep the messenger holding these handlers; the tokens are kept so
            // the subscriptions stay tied to this view model.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<RemoveSmartHomeRuleMessage>(RemoveRule, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<AutomationCollectionChangedMessage>(RefreshContext, MvxReference.Strong));

        }

        /// <summary>
        /// A scene change elsewhere alters the combined total, so only the header needs raising
        /// here.
        /// </summary>
        private void RefreshContext(AutomationCollectionChangedMessage obj)
        {
            RaisePropertyChanged(() => HeaderText);
        }

        /// <summary>
        /// Clear calls this again, so each new collection gets the handler. Because the old
        /// collection is replaced rather than emptied, clearing raises no per-item removal events.
        /// </summary>
        private void CreateCollections()
        {
            SmartHomeRuleViewModels = new ObservableCollection<SmartHomeRuleViewModel>();
            SmartHomeRuleViewModels.CollectionChanged += SmartHomeRuleViewModels_CollectionChanged;
        }

        /// <summary>
        /// Discards the old rule view models, then builds one per configuration rule. Each rule
        /// must be a SmartHomeRuleObservable, or the cast throws.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            Clear();


            foreach (IRule rule in _context.TalrolorObservableDevice.SmartHomeConfiguration.Rules)
            {

                // Built through the IoC container so its constructor dependencies are resolved.
                SmartHomeRuleViewModel smartHomeRuleViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeRuleViewModel>();

                smartHomeRuleViewModel.Initialize((SmartHomeRuleObservable)rule);

                // Additions go through the GUI thread because the list is bound to the view.
                WindowHelper.ExecuteOnGuiThread(() =>
                {
                    SmartHomeRuleViewModels.Add(smartHomeRuleViewModel);
                });


            }


            // Selects the first rule when nothing is selected.
            ViewAppearing();
        }

        /// <summary>
        /// Disposes each rule view model before dropping the collection, then resets the selection
        /// to none.
        /// </summary>
        public void Clear()
        {
            foreach (SmartHomeRuleViewModel srvm in SmartHomeRuleViewModels)
            {
                srvm.Dispose();
            }

            CreateCollections();

            SelectedIndex = -1;
            SelectedRule = null;
        }

        /// <summary>
        /// Runs on every add and remove, keeping the bound list, the header count and other
        /// listeners current.
        /// </summary>
        private void SmartHomeRuleViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => SmartHomeRuleViewModels);
            RaisePropertyChanged(() => HeaderText);

            _messenger.Publish(new AutomationCollectionChangedMessage(this));
        }

        public void AddRuleCommand()
        {
            // For example, with 10 sectors, 3 scenes and 7 rules already fill the limit, so an
            // alert is shown and nothing is added.
            if (_automationsCount >= _context.CurrentContext.Counts.SmartHomeAvailableSectors)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.ElementsLimitOfThisTypeHasBeenReached)));
                return;
            }

            SmartHomeRuleViewModel smartHomeRuleViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeRuleViewModel>();

            // The new rule goes into the configuration before the list, so both hold it by the
            // time the collection handler recounts.
            _context.TalrolorObservableDevice.SmartHomeConfiguration.Rules.Add(smartHomeRuleViewModel.Rule);

            SmartHomeRuleViewModels.Add(smartHomeRuleViewModel);
        }



        /// <summary>
        /// Selects the first rule only when there are rules and none is selected; an existing
        /// selection is kept.
        /// </summary>
        public override void ViewAppearing()
        {
            RemovedItem = true;
            if (SmartHomeRuleViewModels.Count > 0 && SelectedIndex == -1)
            {
                SelectedIndex = 0;
                SelectedRule = SmartHomeRuleViewModels[0];
            }
        }


        public async Task RemoveElementsCommand(object selectedItem)
        {
            // The argument must enumerate rule view models; the Cast throws on any other item
            // type.
            SmartHomeRuleViewModel[] modelsCollection = ((IEnumerable)selectedItem).Cast<SmartHomeRuleViewModel>().ToArray();

            if (modelsCollection == null || modelsCollection.Length == 0)
                return;

            RemoveItemsDialogViewModel removeDialog = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

            // One confirmation covers the whole batch and shows its count; declining removes
            // nothing.
            if (!await _navigationService.Navigate<int, bool>(removeDialog, modelsCollection.Length))
                return;

            // Each rule is removed with its own dialog turned off, since the batch was already
            // confirmed.
            foreach (SmartHomeRuleViewModel item in modelsCollection)
                await RemoveRule(item, false);
        }

        /// <summary>
        /// Adapts the messenger's void callback; a removal requested by message always asks for
        /// confirmation.
        /// </summary>
        private async void RemoveRule(RemoveSmartHomeRuleMessage message) => await RemoveRule(message.SmartHomeRuleViewModel);

        private async Task<bool> RemoveRule(SmartHomeRuleViewModel smartHomeRuleViewModel, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {

                RemoveItemsDialogViewModel removeDialog = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                if (!await _navigationService.Navigate<int, bool>(removeDialog, 1))
                    return false;
            }

            // The position is taken before removal so the selection can move to the rule that
            // takes its place.
            int index = SmartHomeRuleViewModels.IndexOf(smartHomeRuleViewModel);

            SmartHomeRuleViewModels.Remove(smartHomeRuleViewModel);
            _context.TalrolorObservableDevice.SmartHomeConfiguration.Rules.Remove(smartHomeRuleViewModel.Rule);

            smartHomeRuleViewModel.Dispose();

            if (SmartHomeRuleViewModels.Count > 0)
            {
                // When the last rule was removed, the selection steps back one. For example,
                // removing index 2 of 3 leaves a count of 2, so index 1 is selected; removing
                // index 0 of 3 selects the rule that was second.
                if (SmartHomeRuleViewModels.Count == index)
                    index--;

                // SelectedIndex and SelectedRule both move to the rule now at that position.
                SelectedIndex = index;
                SelectedRule = SmartHomeRuleViewModels[index];
            }
            else
            {
                SelectedIndex = -1;
            }

            return true;
        }

        /// <summary>
        /// A single rule selects and opens it. Anything else is treated as a multi-selection list
        /// of view models: none or several clears SelectedRule, and exactly one rule opens it
        /// without changing SelectedIndex.
        /// </summary>
        public async void SetContentCommand(object selectedItems)
        {
            switch (selectedItems)
            {
                case null:
                    return;

                case SmartHomeRuleViewModel smartHomeRuleViewModel:
                    SelectedIndex = SmartHomeRuleViewModels.IndexOf(smartHomeRuleViewModel);
                    SelectedRule = smartHomeRuleViewModel;

                    smartHomeRuleViewModel.ViewAppearing();

                    await _navigationService.Navigate(smartHomeRuleViewModel);
                    return;

                default:
                    IEnumerable<BaseViewModel> selectedItemList = ((IList)selectedItems).Cast<BaseViewModel>();

                    if (selectedItemList.Any())
                    {
                        if (selectedItemList.Count() > 1)
                        {
                            SelectedRule = null;
                        }
                        else
                        {
                            if (selectedItemList.ElementAt(0) is SmartHomeRuleViewModel model)
                            {
                                model.ViewAppearing();

                                await _navigationService.Navigate(model);
                            }
                        }
                    }
                    else
                    {
                        SelectedRule = null;
                    }

                    return;
            }
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!(device is ITalrolorDevice talrolorDevice))
                return;

            // Rules are cleared first, and then each rule view model gets the same device and
            // validates flag in list order.
            talrolorDevice.SmartHomeConfiguration.Rules.Clear();

            foreach (SmartHomeRuleViewModel smartHomeRuleViewModel in _smartHomeRuleViewModels)
            {
                smartHomeRuleViewModel.UpdateContext(device, validates);
            }
        }

        /// <summary>
        /// Only rule view models are acted on; they go through SetContentCommand so that selection
        /// and navigation both happen.
        /// </summary>
        public void SelectListItem(object item)
        {
            if (item is SmartHomeRuleViewModel smartRule)
                SetContentCommand(smartRule);
        }

        /// <summary>
        /// Moves only the index; SelectedRule and navigation are left unchanged, and other view
        /// model types are ignored.
        /// </summary>
        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            if (viewModel is SmartHomeRuleViewModel smartHomeRuleViewModel)
            {
                int index = SmartHomeRuleViewModels.IndexOf(smartHomeRuleViewModel);
                SelectedIndex = index;
            }
        }
    }
}
