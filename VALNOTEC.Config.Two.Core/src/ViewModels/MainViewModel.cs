/*
 * Drives the main window. It builds a fixed right menu of configuration actions and a left menu of
 * configuration pages, and routes every selection through SetContent to navigation, validation or
 * a direct action. Most behaviour is started by messenger messages subscribed in the constructor:
 * PrepareApplication builds the left menu for CurrentContext, and Initialize selects the summary
 * page and lets ChangeChannels show only the selected connection channel pages, ordered by
 * priority. Edits made on a page reach the shared data context through an update queue that
 * NavigateTo drains and refills with the page just opened. ConfigurationLoaded clones
 * CurrentContext into FileContext and DeviceContext, and AskSaveCurrentConfiguration compares
 * against those clones to detect unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Factories;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Utils;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using Application.Core.Domain.Device;
using Application.Core.Domain.Connection;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.Resources;
using MvvmCross;
using Application.Core.DataContext;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        #region Props

        /// <summary>
        /// Left menu as shown, including group nodes; ChangeChannels and Initialize insert and
        /// remove entries in place, so the ObservableCollection reports each change without the
        /// collection being replaced.
        /// </summary>
        private ObservableCollection<MenuItemBaseModel> _leftMenuTabs;
        private MenuItemBaseModel _mainTab;
        private IList<MenuItemBaseModel> _rightMenuTabs;
        private object _content;
        private string _headerText;
        private double _leftMenuWidth;
        private int _leftMenuIndex;
        /// <summary>
        /// TabsHidden marks the menu as collapsed by OpenTabsCommand; TabsVisibility says whether
        /// it is drawn at full width, which SlideTabsCommand can change while it is collapsed.
        /// </summary>
        private bool _tabsVisibility;
        private bool _tabsHidden;
        private bool _forceLeftMenuHidden;
        private int _contentColumnIndex;
        private int _contentColumnSpan;
        private string _filterText;
        private int _leftMenuSelectedIndex;
        private object _leftMenuSelectedItemLast;
        /// <summary>
        /// Previous non-null selection, restored when a page refuses navigation in SetContent or
        /// when the search filter is cleared.
        /// </summary>
        private object _leftMenuSelectedItem;
        /// <summary>
        /// Left-menu Summary item, looked up in Initialize; it is the fallback selection when the
        /// open channel page is hidden or a re-navigation leaves nothing selected.
        /// </summary>
        private MenuItemModel _summaryMenuItem;
        private NewConfigurationViewModel _newConfigurationViewModel;
        /// <summary>
        /// Connection channel pages in the fixed order built by RefreshConnectionChannelsTabs;
        /// ChangeChannels takes them out of LeftMenuTabs and puts them back, so this list keeps
        /// them while they are hidden.
        /// </summary>
        private IList<MenuItemModel> _connectionChannelsTabs;
        /// <summary>
        /// Only the MenuItemModel entries of the left menu, without nodes or separators; these are
        /// the pages disposed when a configuration is cleared.
        /// </summary>
        private IList<MenuItemModel> _leftMenuItemModels;
        private readonly IDataContext _context;
        private readonly IConfigurationService _configurationService;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// Monitoring channels taken from the observable device in Initialize; a channel page is
        /// shown only when a channel of its type is in here.
        /// </summary>
        private ICollection<IChannel> _selectedChannels;
        /// <summary>
        /// Set on the first StartViewInitializedMessage, so the new-configuration start-up and the
        /// update check run only once.
        /// </summary>
        private bool _isApplicationInitialized;
        private bool _wasMenuShownOnForceHide = true;
        private BaseViewModel _connectionChannelsViewModel;

        public ObservableCollection<MenuItemBaseModel> LeftMenuTabs
        {
            get { return _leftMenuTabs; }
            set { SetProperty(ref _leftMenuTabs, value); }
        }

        public MenuItemBaseModel MainTab
        {
            get { return _mainTab; }
            set { SetProperty(ref _mainTab, value); }
        }

        public IList<MenuItemBaseModel> RightMenuTabs
        {
            get { return _rightMenuTabs; }
            set { SetProperty(ref _rightMenuTabs, value); }
        }

        public object Content
        {
            get
            {
                return _content;
            }

            set
            {
                SetProperty(ref _content, value);
            }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set { SetProperty(ref _headerText, value); }
        }

        public ConfigurationTitle ConfigurationTitle { get; set; }

        public double LeftMenuWidth
        {
            get { return _leftMenuWidth; }
            set { SetProperty(ref _leftMenuWidth, value); }
        }

        public int LeftMenuZIndex
        {
            get { return _leftMenuIndex; }
            set { SetProperty(ref _leftMenuIndex, value); }
        }

        public bool TabsVisibility
        {
            get { return _tabsVisibility; }
            set { SetProperty(ref _tabsVisibility, value); }
        }

        public bool TabsHidden
        {
            get { return _tabsHidden; }
            set { SetProperty(ref _tabsHidden, value); }
        }

        public bool ForceLeftMenuHidden
        {
            get { return _forceLeftMenuHidden; }
            set { SetProperty(ref _forceLeftMenuHidden, value); }
        }

        public int ContentColumnZIndex
        {
            get { return _contentColumnIndex; }
            set { SetProperty(ref _contentColumnIndex, value); }
        }

        public int ContentColumnSpan
        {
            get { return _contentColumnSpan; }
            set { SetProperty(ref _contentColumnSpan, value); }
        }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                if (value == _filterText)
                {
                    return;
                }

                // Clearing a non-empty filter returns the menu to the item that was selected
                // before Search set the selection to null.
                if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(_filterText))
                {
                    LeftMenuSelectedItem = _leftMenuSelectedItemLast;
                }

                // Search runs after the field is stored and returns at once for an empty text, so
                // only a non-empty filter opens the search view.
                SetProperty(ref _filterText, value);

                Search(_filterText);
            }
        }

        public int LeftMenuSelectedIndex
        {
            get { return _leftMenuSelectedIndex; }
            set { SetProperty(ref _leftMenuSelectedIndex, value); }
        }

        public object LeftMenuSelectedItem
        {
            get { return _leftMenuSelectedItem; }
            set
            {
                // Selecting an item writes the field directly, which empties the filter box
                // without running the FilterText setter and so without starting a search; a null
                // value, as set by Search, keeps the filter text.
                if (value != null)
                {
                    _filterText = string.Empty;
                }
                // Raised even when the selection does not change, so the filter box is refreshed
                // after every assignment.
                RaisePropertyChanged(() => FilterText);

                // Re-selecting the current item ends here, before SetContentCommand, so the page
                // is not navigated to twice.
                if (_leftMenuSelectedItem != null && _leftMenuSelectedItem.Equals(value))
                {
                    return;
                }

                // Only a non-null selection is remembered, so after Search clears the selection
                // the remembered item is still the page shown before the search.
                if (_leftMenuSelectedItem != null)
                {
                    _leftMenuSelectedItemLast = _leftMenuSelectedItem;
                }

                SetProperty(ref _leftMenuSelectedItem, value);
                // Every new selection, null included, is passed on; SetContent ignores values that
                // are neither menu items nor nodes with content.
                SetContentCommand(value);
            }
        }

        public bool WasMenuShownOnForceHide
        {
            get { return _wasMenuShownOnForceHide; }
            set { _wasMenuShownOnForceHide = value; }
        }


        /// <summary>
        /// Holds the page opened by NavigateTo whose edits are still to be written back into
        /// CurrentContext. NavigateTo drains it before enqueuing the next page, so it holds at most
        /// one entry, and OpenedViewUpdateContext flushes that entry without removing it.
        /// </summary>
        private Queue<IContextUpdater> _updateQueue = new Queue<IContextUpdater>();

        #endregion

        #region Constructors

        public MainViewModel(IDataContext context, IConfigurationService configurationService, IAppConfigurationService appConfigurationService, IDeviceService deviceService)
        {
            _context = context;
            _configurationService = configurationService;
            _appConfigurationService = appConfigurationService;
            _deviceService = deviceService;

            // MvvmCross Subscribe handlers run on the publishing thread, SubscribeOnMainThread
            // handlers on the UI thread. MvxReference.Strong keeps a handler referenced for as
            // long as its token is held; StartViewInitialized and ShowDialogInMainView use the
            // messenger's default weak reference.
            _subscriptionTokens.Add(_messenger.Subscribe<StartViewInitializedMessage>(StartViewInitialized));

            _subscriptionTokens.Add(_messenger.Subscribe<ClearConfigurationMessage>(ClearConfiguration, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<PrepareApplicationToNewConfigurationMessage>(PrepareApplication, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<WrongConfigurationMessage>(WrongConfiguration, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<UpdateTitleMessage>(UpdateTitle, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<LeftMenuSelectMessage>(SetLeftMenuItem, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ShowConnectionChannelsDialogMessage>(ShowConnectionChannelsDialog, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ConnectionChannelsChangedMessage>(ChangeConnectionChannels, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.Subscribe<ConfigurationLoadedMessage>(ConfigurationLoaded, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ShowDialogInMainViewMessage>(ShowDialogInMainView));
            _subscriptionTokens.Add(_messenger.Subscribe<UpdateCurrenctContextMessage>(UpdateCurrentContext, MvxReference.Strong));

            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<RefreshSummaryMessage>(UpdateConnectionChannelsContext, MvxReference.Strong));
        }

        /// <summary>
        /// Builds an info dialog from the message and shows it; a message that is not an alert is
        /// shown as an error, and the OK and connection buttons are turned off.
        /// </summary>
        private async void ShowDialogInMainView(ShowDialogInMainViewMessage message)
        {
            var viewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            viewModel.Title = message.Header;
            viewModel.InfoMessage = message.Text;
            viewModel.IsError = !message.IsAlert;
            viewModel.IsAlert = message.IsAlert;
            viewModel.IsOk = false;
            viewModel.DisplayConnectionButton = false;
            await _navigationService.Navigate(viewModel);
            return;
        }

        /// <summary>
        /// Rebuilds the visible connection channel tabs; UpdateContext from the message decides
        /// whether the connection channels page is also refreshed from CurrentContext afterwards.
        /// </summary>
        private void ChangeConnectionChannels(ConnectionChannelsChangedMessage message)
        {
            ChangeChannels(message.UpdateContext);
        }

        private async void ShowConnectionChannelsDialog(ShowConnectionChannelsDialogMessage obj)
        {
            // _connectionChannelsViewModel is set only in PrepareApplication, when the left menu
            // has a ConnectionChannels entry; before that, or without such an entry, the message
            // does nothing.
            if (_connectionChannelsViewModel == null)
            {
                return;
            }
            if (await _connectionChannelsViewModel.BeforeNavigate())
            {
                await NavigateTo(_connectionChannelsViewModel);
            }
        }

        #endregion

        public override void Prepare()
        {
            // The right menu is built first because StartViewInitialized later uses the
            // _newConfigurationViewModel created there.
            PrepareRightMenu();

            TabsVisibility = true;
            TabsHidden = false;
            // The layout starts with the left menu expanded: unlimited width, the content column
            // above it in Z order (1 over 0) and spanning one column.
            LeftMenuWidth = double.PositiveInfinity;
            LeftMenuZIndex = 0;
            ContentColumnZIndex = 1;
            ContentColumnSpan = 1;

            // Published last, once the menu and layout are in place.
            _messenger.Publish(new InitializeAppConfigurationMessage(this));
        }

        /// <summary>
        /// The first call starts a new configuration through the right-menu view model. On a
        /// background task, after a one-second pause, it asks the update service whether a newer
        /// version exists and opens the new-version dialog if so. Later calls only re-announce the
        /// left menu and the current configuration title to listeners.
        /// </summary>
        private void StartViewInitialized(StartViewInitializedMessage message)
        {
            if (!_isApplicationInitialized)
            {
                _newConfigurationViewModel.NewConfigurationCommand(null);
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(1000);

                    if (Mvx.IoCProvider.Resolve<IUpdateService>().IsNewerVersionAvailable(true))
                    {
                        _navigationService.Navigate<NewApplicationVersionDialogViewModel>();
                    }
                });
                _isApplicationInitialized = true;
            }
            else
            {
                _messenger.Publish(new LeftMenuItemsChangedMessage(this));
                _messenger.Publish(new UpdateTitleMessage(this, _configurationService.GetConfigurationTitle()));
            }
        }

        /// <summary>
        /// Disposes the content of every left-menu page and the connection channels page, the same
        /// set that ClearConfiguration releases; nothing is disposed if the left menu was never
        /// built.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (_leftMenuItemModels == null)
            {
                return;
            }

            foreach (var item in _leftMenuItemModels)
            {
                item.Content?.Dispose();
            }
            _connectionChannelsViewModel?.Dispose();
        }

        #region Commands

        /// <summary>
        /// Toggles the left menu between pinned open and collapsed. From the initial state
        /// (TabsVisibility true, TabsHidden false), one call gives TabsHidden true, TabsVisibility
        /// false, the hidden width, menu Z index 2 over content Z index 0, and content spanning two
        /// columns; a second call restores true/false, infinite width, 0/1 and span 1.
        /// </summary>
        public void OpenTabsCommand()
        {
            // While ForceLeftMenuHidden is set and the menu is already collapsed, the toggle
            // cannot reopen it.
            if (ForceLeftMenuHidden && TabsHidden)
            {
                return;
            }

            TabsHidden = TabsVisibility;
            TabsVisibility = !TabsVisibility;

            LeftMenuWidth = TabsVisibility ? double.PositiveInfinity : Constants.LeftMenuHiddenWidth;
            LeftMenuZIndex = TabsVisibility ? 0 : 2;

            ContentColumnZIndex = TabsVisibility ? 1 : 0;
            ContentColumnSpan = TabsVisibility ? 1 : 2;
        }

        /// <summary>
        /// Acts only while the menu is collapsed. It widens or narrows the menu without touching
        /// TabsHidden, Z order or column span, so the menu slides over the content and the
        /// collapsed layout stays.
        /// </summary>
        public void SlideTabsCommand(bool show)
        {
            if (!TabsHidden)
            {
                return;
            }

            TabsVisibility = show;
            LeftMenuWidth = show ? double.PositiveInfinity : Constants.LeftMenuHiddenWidth;
        }

        public void SetContentCommand(object obj)
        {
            // Called by the LeftMenuSelectedItem setter for every new selection.
            SetContent(obj, true);
        }

        public void ShowDialogCommand(object obj)
        {
            ShowMenuItemContent(obj);
        }

        /// <summary>
        /// Only menu nodes with content are shown, and the page is opened through NavigateTo only
        /// when its BeforeNavigate check returns true.
        /// </summary>
        private async void ShowMenuItemContent(object obj)
        {
            if (obj is MenuNodeModel menuNode)
            {
                if (menuNode.Content == null)
                {
                    return;
                }

                if (await menuNode.Content.BeforeNavigate())
                {
                    await NavigateTo(menuNode.Content);
                }
            }
        }

        /// <summary>
        /// Records the chosen page as the configuration service's current view model, then picks an
        /// action by the type of the item's content. Read, restore defaults and events history act
        /// at once; write and save wait for field validation; open and new configuration wait for
        /// CanLoadNewConfig; any other page opens when BeforeNavigate allows, otherwise the
        /// previous selection comes back.
        /// </summary>
        public async void SetContent(object obj, bool updateActionBarTitle)
        {
            if (obj is MenuItemModel menuItem)
            {
                // Set for any menu item, even one without content; UpdateConnectionChannelsContext
                // and ChangeChannels compare against it to tell which channel page is open.
                _configurationService.CurrentViewModel = menuItem.Content;
            }


            switch (obj)
            {
                case MenuItemModel item when item.Content != null:
                    BaseViewModel vm = item.Content;

                    if (vm is ReadConfigurationViewModel readViewModel)
                    {
                        // Pending edits of the open page are written into CurrentContext, and
                        // events, channels and partitions are synchronized before the read starts.
                        OpenedViewUpdateContext();

                        if (await CanLoadNewConfig(null))
                        {
                            if (await readViewModel.StartReadConfigurationCommand())
                            {
                                // The title is updated only when the read succeeded and the read
                                // context carries a serial number.
                                if (_context.CurrentContext.SerialNumber != null)
                                    _configurationService.UpdateTitle(_context.CurrentContext.SerialNumber.Value.ToString(), _context.ObservableDevice.Type, false);
                            }
                        }
                    }
                    else if (item.Content is RestoreDefaultsViewModel restoreViewModel)
                    {
                        await restoreViewModel.RestoreDefaultsCommand();
                    }
                    else
                    {
                        // Pages implementing IContextChecker are shown only after the open page's
                        // edits have been pushed and events, channels and partitions have been
                        // synchronized.
                        if (item.Content is IContextChecker)
                        {
                            OpenedViewUpdateContext();
                        }

                        if (item.Content is WriteConfigurationDialogViewModel ||
                            item.Content is ISaveConfigurationViewModel)
                        {
                            // Writing to the device or saving to a file first validates every
                            // field. On failure, WrongConfiguration handles the published message
                            // on the main thread by selecting the tab of the first invalid page,
                            // and nothing is opened.
                            if (!ValidatorAssistant.ValidateFields(this, _messenger, _navigationService))
                            {
                                _messenger.Publish(new WrongConfigurationMessage(this));
                                break;
                            }
                        }

                        // Events history opens straight through the navigation service, skipping
                        // the header update, BeforeNavigate and the update queue in NavigateTo.
                        if (item.Content is EventsHistoryViewModelBase)
                        {
                            item.Content.ViewAppearing();
                            await _navigationService.Navigate(item.Content);
                            break;
                        }

                        // Dialogs and the open-configuration view leave HeaderText as it is; every
                        // other page puts its title there.
                        if (!(item.Content is BaseDialogViewModel || item.Content is IOpenConfigurationViewModel))
                        {
                            HeaderText = item.Content.Title;
                        }

                        if (item.Content is IOpenConfigurationViewModel)
                        {
                            // A false result ends here, and the open view is not shown.
                            if (!await CanLoadNewConfig(_context.FileContext))
                            {
                                break;
                            }
                        }

                        if (item.Content is NewConfigurationViewModel)
                        {
                            if (await CanLoadNewConfig(_context.FileContext))
                            {
                                if (await item.Content.BeforeNavigate())
                                {
                                    await NavigateTo(item.Content);
                                }
                            }
                        }
                        else
                        {
                            if (await item.Content.BeforeNavigate())
                            {
                                await NavigateTo(item.Content);
                            }
                            else
                            {
                                // Selecting the previous item again re-enters the setter and
                                // SetContentCommand for that item, so it is shown once more.
                                LeftMenuSelectedItem = _leftMenuSelectedItemLast;
                            }
                        }
                    }
                    break;
                case MenuNodeModel node when node.Content != null:
                    // Nodes with content are opened through ShowMenuItemContent without being
                    // awaited.
                    ShowMenuItemContent(obj);
                    break;
            }
        }

        private void UpdateCurrentContext(UpdateCurrenctContextMessage message)
        {
            // Flushes the open page into CurrentContext and synchronizes, all without validation
            // of the page or the partitions.
            OpenedViewUpdateContext(false);
        }

        #endregion

        /// <summary>
        /// Uses Peek, so the open page stays queued and NavigateTo flushes it again when another
        /// page opens. After the page's edits are written, events, connection channel pages and
        /// partition lists are brought in line with the updated context. validates goes to the page
        /// and to the partition refresh, while the connection channels page is always updated with
        /// validation.
        /// </summary>
        public void OpenedViewUpdateContext(bool validates = true)
        {
            if (_updateQueue.Count > 0)
            {
                _updateQueue.Peek().UpdateContext(_context.CurrentContext, validates);
            }

            SynchronizeEvents();
            SynchronizeConnectionChannels();
            SynchronizePartitions(validates);
        }

        private void SynchronizeConnectionChannels()
        {
            var connChannelsTab = LeftMenuTabs.FirstOrDefault(el => el.Content is ConnectionChannelsBaseViewModel);
            if (connChannelsTab == null)
            {
                return;
            }

            if (!(connChannelsTab.Content is ConnectionChannelsBaseViewModel vm))
            {
                return;
            }

            // ViewAppearing comes before UpdateContext for the reason given in
            // UpdateConnectionChannelsContext.
            vm.ViewAppearing();
            vm.UpdateContext(_context.CurrentContext, true);
        }

        /// <summary>
        /// Returns false only when AskSaveCurrentConfiguration, given the file snapshot, ends in
        /// Cancel.
        /// </summary>
        public async Task<bool> CanLoadNewConfig()
        {
            return await AskSaveCurrentConfiguration(_context.FileContext) != DialogResult.Cancel;
        }

        public async Task<bool> CanLoadNewConfig(IDevice checkedContext)
        {
            return true;
        }

        /// <summary>
        /// Decides whether CurrentContext has unsaved changes and, if so, asks the user to save,
        /// discard or cancel; any answer other than Save or DontSave counts as Cancel.
        /// </summary>
        private async Task<DialogResult> AskSaveCurrentConfiguration(IDevice checkedContext)
        {
            // Without a context to compare, the current configuration is compared with both the
            // file and the device snapshots, and the question is asked only when it differs from
            // both. Example: a users-group change against the file but none against the device
            // gives true && false, so DontSave is returned at once.
            if (checkedContext == null)
            {
                var whatWasChangedDevice = _configurationService.GetWhatWasChanged(_context.FileContext, _context.CurrentContext);
                var whatWasChangedDeviceSntc =  _configurationService.GetWhatWasChanged(_context.DeviceContext, _context.CurrentContext);

                var wasChangedDevice = whatWasChangedDevice.DetectorsGroup
                    | whatWasChangedDevice.SystemConfiguration
                    | whatWasChangedDevice.UsersGroup;
                
                var wasChangedDeviceSntc = whatWasChangedDeviceSntc.DetectorsGroup
                    | whatWasChangedDeviceSntc.SystemConfiguration
                    | whatWasChangedDeviceSntc.UsersGroup;
                
                if (!(wasChangedDevice && wasChangedDeviceSntc))
                {
                    return DialogResult.DontSave;
                }
            }
            else
            {
                // With a given context the smart devices group also counts, and a change in any
                // one group leads to the question.
                var whatWasChanged = _configurationService.GetWhatWasChanged(checkedContext, _context.CurrentContext);
                var wasChanged = whatWasChanged.DetectorsGroup
                    | whatWasChanged.SystemConfiguration
                    | whatWasChanged.UsersGroup
                    | whatWasChanged.SmartDevices;
                if (!wasChanged)
                {
                    return DialogResult.DontSave;
                }
            }

            // ask user
            var dialogViewModel = DialogAssistant.AskUser(DialogType.DiscardCurrentConfiguration);
            var result = await _navigationService.Navigate<DialogResult>(dialogViewModel);
            if (result != DialogResult.Save && result != DialogResult.DontSave)
            {
                result = DialogResult.Cancel;
            }
            return result;
        }

        /// <summary>
        /// Opens a page and keeps the update queue in step; the result is the navigation success,
        /// RenavigateAction's result, or null. A page not marked Renavigate is navigated to, and if
        /// a context and device are loaded and the page is not a dialog, the queue is drained into
        /// CurrentContext with validation on a background task, then the new page is queued when it
        /// can update the context. A Renavigate page runs its own action instead.
        /// </summary>
        private async Task<object> NavigateTo(BaseViewModel viewModel)
        {
            object result = null;

            if (!viewModel.Renavigate)
            {
                bool success = await _navigationService.Navigate(viewModel);
                result = success;
                // Dialogs neither drain nor join the queue, so the page beneath a dialog stays the
                // one that is flushed later.
                if (_context.CurrentContext != null && _context.ObservableDevice != null && !(viewModel is BaseDialogViewModel))
                {
                    // The drain is awaited before the new page is enqueued, so the page being
                    // opened is never flushed by its own navigation.
                    await Task.Run(() =>
                    {
                        while (_updateQueue.Count > 0)
                        {
                            _updateQueue.Dequeue().UpdateContext(_context.CurrentContext, true);
                        }
                    });

                    if (viewModel is IContextUpdater)
                    {
                        _updateQueue.Enqueue(viewModel as IContextUpdater);
                    }
                }
            }
            else if (viewModel.Renavigate)
            {
                result = await viewModel.RenavigateAction();

                // Summary is selected when the re-navigation leaves the menu with no selection.
                if (LeftMenuSelectedItem == null)
                {
                    LeftMenuSelectedItem = _summaryMenuItem;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the device's access code length and builds the left menu for CurrentContext; it has
        /// to run before Initialize, which looks up Summary in _leftMenuItemModels.
        /// </summary>
        private void PrepareApplication(PrepareApplicationToNewConfigurationMessage message)
        {
            int codeLength = Mvx.IoCProvider.Resolve<IMemoryMapService>().GetParam<TalrolorUserCodeLength>(_context.CurrentContext.Config).Value;
            // Where the device supports a configurable length, the user code length parameter is
            // clamped to 4..7; otherwise 7 is used. Example: 3 gives 4, 9 gives 7, 5 stays 5.
            _context.ObservableDevice.AccessCodeLength = _context.ObservableDevice.Support.AccessCodeLength ? (codeLength < 4 ? 4 : (codeLength > 7 ? 7 : codeLength)) : 7;

            var leftMenuItems = LeftMenuFactory.GetLeftMenuItems(_context.CurrentContext);
            _leftMenuItemModels = leftMenuItems.OfType<MenuItemModel>().ToList();
            LeftMenuTabs = new ObservableCollection<MenuItemBaseModel>(leftMenuItems);
            
            // SingleOrDefault throws if the menu has more than one ConnectionChannels entry;
            // without any, the channel lists are not rebuilt.
            var connectionChannelsTab = _leftMenuTabs.SingleOrDefault(e => e.Type == MenuItemType.ConnectionChannels);
            if (connectionChannelsTab == null)
            {
                return;
            }
            _connectionChannelsViewModel = connectionChannelsTab.Content;

            RefreshConnectionChannelsTabs();
        }

        /// <summary>
        /// Pushes CurrentContext, without validation, into each shown connection channel page whose
        /// type is among the selected channels; it runs only when the message asks for channels and
        /// authorization is not None.
        /// </summary>
        private void UpdateConnectionChannelsContext(RefreshSummaryMessage message)
        {
            if (!message.RefreshChannels)
            {
                return;
            }

            if (_context.CurrentContext.AuthorizationType != AuthorizationType.None && _selectedChannels != null)
            {
                foreach (var menuModel in _connectionChannelsTabs)
                {
                    var connectionChannelViewModel = menuModel.Content as IConnectionChannel;
                    if (_selectedChannels.Any(e => e.Type == connectionChannelViewModel.ChannelType)
                    && connectionChannelViewModel.IsShown)
                    {
                        // A page that is not open is refreshed first, as SynchronizeConnectionChannels
                        // does, so values other pages wrote to the map are not overwritten with the
                        // ones it loaded earlier; the open page keeps what was typed into it.
                        if (_configurationService.CurrentViewModel != menuModel.Content)
                        {
                            menuModel.Content.ViewAppearing();
                        }
                        (menuModel.Content as IContextUpdater)?.UpdateContext(_context.CurrentContext, false);
                    }
                }
            }
        }

        private void RefreshConnectionChannelsTabs()
        {
            // The list is rebuilt in a fixed order: cellular network, Ethernet, WiFi and SMS mode.
            // Types missing from the menu, or whose content is not a connection channel, are skipped.
            _connectionChannelsTabs = new List<MenuItemModel>();

            AddConnectionChannel(MenuItemType.CellularNetwork);
            AddConnectionChannel(MenuItemType.Ethernet);
            AddConnectionChannel(MenuItemType.WiFi);
            AddConnectionChannel(MenuItemType.SmsMode);
        }
        
        /// <summary>
        /// SingleOrDefault throws when the left menu holds more than one item of the type; a
        /// missing item or non-channel content adds nothing.
        /// </summary>
        private void AddConnectionChannel(MenuItemType type)
        {
            var connectionChannel = _leftMenuItemModels.SingleOrDefault(e => e.Type == type);
            if (connectionChannel != null)
            {
                if (!(connectionChannel.Content is IConnectionChannel))
                {
                    return;
                }

                _connectionChannelsTabs.Add(connectionChannel);
            }
        }

        private void UpdateTitle(UpdateTitleMessage message)
        {
            // ConfigurationTitle is an auto-property, so this assignment raises no change
            // notification.
            ConfigurationTitle = message.ConfigurationTitle;
        }

        /// <summary>
        /// The tab is selected through LeftMenuSelectedItem, so it navigates as a click would; the
        /// list item is selected afterwards even when the tab was already selected.
        /// </summary>
        private void SetLeftMenuItem(LeftMenuSelectMessage message)
        {
            var tabToSelect = LeftMenuTabs.OfType<MenuItemModel>().FirstOrDefault(el => el.Type == message.MenuItemToSelect);
            if (tabToSelect == null)
            {
                return;
            }

            LeftMenuSelectedItem = tabToSelect;

            if (tabToSelect.Content is IListItemSelector selector)
            {
                selector.SelectListItem(message.ListItemToSelect);
            }
        }

        /// <summary>
        /// Empties the update queue so the previous configuration's open page is not flushed into
        /// the next one, then disposes every left-menu page and the connection channels page. The
        /// lists themselves stay until PrepareApplication replaces them.
        /// </summary>
        private void ClearConfiguration(ClearConfigurationMessage message)
        {
            if (_leftMenuItemModels == null)
            {
                return;
            }

            _updateQueue.Clear();

            foreach (var item in _leftMenuItemModels)
            {
                item.Content?.Dispose();
            }
            _connectionChannelsViewModel?.Dispose();
        }
        
        /// <summary>
        /// Loads CurrentContext into every entry now in LeftMenuTabs whose content updates from the
        /// context, passing on whether validation errors are shown; channel pages removed by
        /// ChangeChannels are skipped. The clones taken afterwards, as the message asks, become the
        /// baselines AskSaveCurrentConfiguration compares with.
        /// </summary>
        private void ConfigurationLoaded(ConfigurationLoadedMessage message)
        {
            foreach (var item in _leftMenuTabs)
            {
                if (item.Content is IContextUpdater updater)
                {
                    updater.UpdateContext(_context.CurrentContext, message.ValidateErrors);
                }
            }

            SynchronizeEvents();

            if (message.UpdateFileContext)
            {
                _context.FileContext = _deviceService.GetDeviceClone(_context.CurrentContext);
            }
            if (message.UpdateDeviceContext)
            {
                _context.DeviceContext = _deviceService.GetDeviceClone(_context.CurrentContext);
            }
        }

        /// <summary>
        /// Runs the events synchronizers found in LeftMenuTabs in ascending SynchronizeOrder, then
        /// lets the device service synchronize CurrentContext with the observable device.
        /// </summary>
        public void SynchronizeEvents()
        {
            var eventsSynchronizers = LeftMenuTabs.Select(el => el.Content).OfType<IEventsSynchronizer>().OrderBy(el => el.SynchronizeOrder);
            foreach (var synch in eventsSynchronizers)
            {
                synch.SynchronizeEvents();
            }

            _deviceService.Synchronize(_context.CurrentContext, _context.ObservableDevice);
        }

        /// <summary>
        /// Asks each page in LeftMenuTabs that keeps a partition list to rebuild it from
        /// CurrentContext.
        /// </summary>
        public void SynchronizePartitions(bool validates)
        {
            var partitionSynchronizers = LeftMenuTabs.Select(el => el.Content).OfType<IPartitionSynchronizer>();
            foreach (var synch in partitionSynchronizers)
            {
                synch.RefreshPartitions(_context.CurrentContext, validates);
            }
        }

        private void Initialize(NewConfigurationMessage message)
        {
            _appConfigurationService.SetAdminCode(null);

            _selectedChannels = _context.ObservableDevice.MonitoringChannels;

            // With authorization type None, the connection channels part of the menu is removed.
            var channelsRestricted = _context.CurrentContext.AuthorizationType == AuthorizationType.None;

            // Relies on PrepareApplication having built _leftMenuItemModels; Single throws unless
            // exactly one Summary item exists.
            _summaryMenuItem = _leftMenuItemModels.Single(e => e.Type == MenuItemType.Summary);
            MainTab = _summaryMenuItem;

            if (channelsRestricted)
            {
                var tab = _leftMenuTabs.SingleOrDefault(e => e is MenuNodeModel model && model.Text == Resource.ConnectionChannels.ToUpper());
                if (tab != null)
                {
                    // Removal starts one entry before the ConnectionChannels node and runs to the
                    // end. Example: the node at index 6 in a list of 10 removes indexes 5 through
                    // 9, leaving 5 entries.
                    int i = LeftMenuTabs.IndexOf(tab) - 1;
                    while (LeftMenuTabs.Count > i)
                    {
                        LeftMenuTabs.RemoveAt(i);
                    }
                    RaisePropertyChanged(() => LeftMenuTabs);
                }
            }
            
            // Reads _selectedChannels set above to rebuild the channel tabs.
            ChangeChannels();

            // Summary is selected last, which navigates to it through SetContent.
            LeftMenuSelectedIndex = 1;
            LeftMenuSelectedItem = _summaryMenuItem;
        }

        /// <summary>
        /// Selects the tab whose page ValidatorAssistant reported first as invalid; nothing changes
        /// when no left-menu page matches.
        /// </summary>
        private void WrongConfiguration(WrongConfigurationMessage message)
        {
            var firstWrongTab = _leftMenuItemModels.FirstOrDefault(m => m.Content == ValidatorAssistant.FirstWrongModel);
            if (firstWrongTab != null)
            {
                LeftMenuSelectedItem = firstWrongTab;
            }
        }

        /// <summary>
        /// The empty list travels with SearchMessage for subscribers to fill. The search view then
        /// opens with those groups and the pattern, and the element chosen there is opened by
        /// NavigateToSearchedElement.
        /// </summary>
        private async void Search(string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
            {
                return;
            }

            var searchedElementsGroups = new List<SearchedElementsGroup>();
            _messenger.Publish(new SearchMessage(this, searchedElementsGroups, filterText));

            var viewModel = Mvx.IoCProvider.IoCConstruct<SearchViewModel>();

            // Setting null keeps the filter text and remembers the page shown until now as
            // _leftMenuSelectedItemLast, which FilterText restores when the filter is cleared.
            LeftMenuSelectedItem = null;
            var searchedElement = await _navigationService.Navigate<SearchInputModel, SearchedElement>(viewModel, new SearchInputModel
            {
                SearchedElementsGroups = searchedElementsGroups,
                Pattern = FilterText
            });

            NavigateToSearchedElement(searchedElement);
        }

        public async void StartSearching()
        {
            var viewModel = Mvx.IoCProvider.IoCConstruct<SearchViewModel>();

            // Opens the search view with null input rather than prepared groups and pattern.
            var searchedElement = await _navigationService.Navigate<SearchInputModel, SearchedElement>(viewModel, null);

            NavigateToSearchedElement(searchedElement);
        }

        /// <summary>
        /// Only elements whose view model is a left-menu page are opened. The tab is selected, a
        /// sub-item is chosen on add/remove pages, and SearchAssistant is given the element to
        /// search within that page.
        /// </summary>
        public void NavigateToSearchedElement(SearchedElement searchedElement)
        {
            if (searchedElement == null)
            {
                return;
            }

            var searchedViewModelTab = _leftMenuItemModels.FirstOrDefault(m => m.Content == searchedElement.ViewModel);
            if (searchedViewModelTab != null)
            {
                LeftMenuSelectedItem = searchedViewModelTab;

                if (searchedViewModelTab.Content is IAddRemoveModel item)
                {
                    item.ChangeSelectedItem(searchedElement.SubViewModel);
                }

                SearchAssistant.SearchedElement = searchedElement;
                SearchAssistant.Search();
            }
        }

        /// <summary>
        /// Rebuilds the connection channel tabs under the ConnectionChannels node from
        /// _selectedChannels. Every channel tab is first removed and marked hidden. When
        /// authorization is not None, each tab whose channel type is selected is inserted right
        /// after the node in ascending priority. If the open page belongs to a channel that is no
        /// longer selected, Summary is selected; otherwise the earlier selection is restored.
        /// </summary>
        private void ChangeChannels(bool updateContext = false)
		{
            object item;

            // The current selection is saved first so it can be restored once the tabs are
            // rebuilt.
            item = LeftMenuSelectedItem;
            var connectionChannelsTab = _leftMenuTabs.SingleOrDefault(e => e.Type == MenuItemType.ConnectionChannels);
            if (connectionChannelsTab == null)
            {
                _messenger.Publish(new LeftMenuItemsChangedMessage(this));
                return;

            }

            WindowHelper.ExecuteOnGuiThread(() =>
            {
                foreach (var menuModel in _connectionChannelsTabs)
                {
                    LeftMenuTabs.Remove(menuModel);
                    ((IConnectionChannel) menuModel.Content).IsShown = false;
                }
            });
            
            int addIndex = LeftMenuTabs.IndexOf(connectionChannelsTab) + 1;
            bool forceNavigateToSummary = false;

            var channelsToAdd = new SortedDictionary<int, MenuItemModel>();

            if (_context.CurrentContext.AuthorizationType != AuthorizationType.None && _selectedChannels != null)
            {
                foreach (var menuModel in _connectionChannelsTabs)
                {
                    var connectionChannelViewModel = (IConnectionChannel) menuModel.Content;
                    var channel = _selectedChannels.FirstOrDefault(e => e.Type == connectionChannelViewModel.ChannelType);
                    if (channel != null)
                    {
                        // Equal priorities are separated by raising the later channel's Priority
                        // until a free key is found, which changes the channel object itself.
                        // Example: cellular and Ethernet both at priority 1 give keys 1 and 2, so
                        // cellular, earlier in the fixed order, is inserted first.
                        while (channelsToAdd.ContainsKey((int) channel.Priority))
                        {
                            channel.Priority++;
                        }
                        channelsToAdd.Add((int) channel.Priority, menuModel);
                        
                        connectionChannelViewModel.IsShown = true;
                    }
                    else
                    {
                        // Hiding the page the user has open forces a switch to Summary and stops
                        // the old selection from being restored below.
                        if (_configurationService.CurrentViewModel == connectionChannelViewModel)
                        {
                            LeftMenuSelectedItem = _summaryMenuItem;
                            forceNavigateToSummary = true;
                        }
                    }
                }

                WindowHelper.ExecuteOnGuiThread(() =>
                {
                    foreach (var menuModel in channelsToAdd)
                    {
                        // SortedDictionary iterates by ascending key, so the tabs are inserted in
                        // priority order from addIndex onwards.
                        LeftMenuTabs.Insert(addIndex++, menuModel.Value);
                    }
                });
            }

            if (!forceNavigateToSummary)
            {
                if (item is MenuItemModel menuItemModel)
                {
                    LeftMenuSelectedItem = menuItemModel;
                }
            }

            RaisePropertyChanged(() => LeftMenuTabs);

            _messenger.Publish(new LeftMenuItemsChangedMessage(this));

            // The connection channels page is refreshed from CurrentContext, with validation, only
            // when the caller asks for it.
            if (updateContext)
            {
                if (_connectionChannelsViewModel is IContextUpdater updater)
                {
                    updater.UpdateContext(_context.CurrentContext, true);
                }
            }
        }

        /// <summary>
        /// Builds the fixed right menu: a Configuration header with new, open and save, then a
        /// Control Panel header with control panel, read, write, events history, firmware update
        /// and restore defaults, then connection settings, application settings and info.
        /// SetContent decides what each entry does from the type of its content, not from the icon
        /// or shortcut.
        /// </summary>
        private void PrepareRightMenu()
        {
            // This instance is also the one StartViewInitialized uses to start a new configuration
            // on first launch.
            _newConfigurationViewModel = Mvx.IoCProvider.IoCConstruct<NewConfigurationViewModel>();

            var connectionSettingsDialog = (BaseDialogViewModel) Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
            // The connection settings dialog is resolved once and registered with the container as
            // a singleton under its static type BaseDialogViewModel; the same instance becomes the
            // Ctrl+Q entry.
            Mvx.IoCProvider.RegisterSingleton(connectionSettingsDialog);

            RightMenuTabs = new List<MenuItemBaseModel>
            {
                new MenuNodeModel { Text = Resource.Configuration.ToUpper() },
                
                new MenuItemModel
                {
                    Content = _newConfigurationViewModel,
                    IconName = "Plus",
                    Shortcut = "Ctrl+N"
                },

                new MenuItemModel
                {
                    Content = (BaseViewModel) Mvx.IoCProvider.Resolve<IOpenConfigurationViewModel>(),
                    IconName = "FolderDownload",
                    Shortcut = "Ctrl+O"
                },

                new MenuItemModel
                {
                    Content = (BaseDialogViewModel) Mvx.IoCProvider.Resolve<ISaveConfigurationViewModel>(),
                    IconName = "FolderUpload",
                    Shortcut = "Ctrl+S"
                },

                new MenuSeparatorModel(),

                new MenuNodeModel
                {
                    Text = Resource.ControlPanel.ToUpper()
                },

                new MenuItemModel
                {
                    Content = Mvx.IoCProvider.IoCConstruct<ControlPanelViewModel>(),
                    IconName = "Monitor",
                    Shortcut = "Ctrl+M"
                },

                new MenuItemModel
                {
                    Content = Mvx.IoCProvider.IoCConstruct<ReadConfigurationViewModel>(),
                    IconName = "ArrowCollapseDown",
                    Shortcut = "Ctrl+R"
                },

                new MenuItemModel
                {
                    Content = Mvx.IoCProvider.IoCConstruct<WriteConfigurationDialogViewModel>(DialogType.WriteConfiguration),
                    IconName = "ArrowExpandUp",
                    Shortcut = "Ctrl+W"
                },

                new MenuItemModel
                {
                    Content = (BaseDialogViewModel) Mvx.IoCProvider.Resolve<IEventsHistoryViewModel>(),
                    IconName = "IconHistoryWithoutShield",
                    Shortcut = "Ctrl+H"
                },

                new MenuItemModel
                {
                    Content = (BaseDialogViewModel) Mvx.IoCProvider.Resolve<IFirmwareUpdateViewModel>(),
                    IconName = "IconFirmwareWithoutShield",
                    Shortcut = "Ctrl+U"
                },

                new MenuItemModel
                {
                    Content = Mvx.IoCProvider.IoCConstruct<RestoreDefaultsViewModel>(),
                    IconName = "Reload",
                    Shortcut = "Ctrl+D"
                },

                new MenuSeparatorModel(),

                new MenuItemModel
                {
                    Content = connectionSettingsDialog,
                    IconName = "SwapVertical",
                    Shortcut = "Ctrl+Q"
                },

                new MenuItemModel
                {
                    Content = (BaseDialogViewModel) Mvx.IoCProvider.Resolve<IApplicationSettingsViewModel>(),
                    IconName = "Settings",
                    Shortcut = "Ctrl+P"
                },

                new MenuItemModel
                {
                    Content = Mvx.IoCProvider.IoCConstruct<InfoViewModel>(),
                    IconName = "HelpCircleOutline",
                    Shortcut = "Ctrl+I"
                }
            };
        }
    }
}
