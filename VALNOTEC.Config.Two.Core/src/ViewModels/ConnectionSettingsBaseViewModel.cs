/*
 * Backs a dialog that lists connections, where the user can add, edit, remove and select them
 * through child dialogs reached by navigation, and that writes the OSM connections back to the app
 * configuration on save. ConnectionsGroup is the shared state: each command changes it, re-sorts
 * it by type and marks a single connection IsSelected through SetSelectedIndex. Initialize takes a
 * cloned snapshot, and CloseCommand restores that snapshot unless SaveConfigurationCommand ran in
 * between. The view model also answers search messages with one entry per connection.
 */
using Application.Core.Domain.Connection;
using Application.Core.Interfaces;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class ConnectionSettingsBaseViewModel : BaseDialogViewModel, IAddRemoveModel, IConnectionSettingsViewModel
    {
        #region Construct

        protected ConnectionSettingsBaseViewModel(IAppConfigurationService appConfigurationService)
        {
            _appConfigurationService = appConfigurationService;
            // The subscription token is kept so the base class can hold the strong subscription;
            // Search then runs for every published SearchMessage.
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            // Starting type offered by the add dialog until a connection is added or edited.
            _lastConnectionType = ConnectionType.OsmServer;
            ConnectionsGroup = new ObservableCollection<ConnectionBase>();
        }

        #endregion

        #region Events

        public event Action OnCollectionChangeCancelled;

        #endregion

        #region Properties

        public override string Title => Resource.ConnectionSettings;
        public ObservableCollection<ConnectionBase> ConnectionsGroup { get => _connectionsGroup; set => SetProperty(ref _connectionsGroup, value); }

        /// <summary>
        /// SavedIndex mirrors every assignment. SetSelectedIndex runs only when the value changes,
        /// and gets false so it does not assign SelectedIndex again and re-enter this setter.
        /// </summary>
        public int SelectedIndex { get => _selectedIndex; set { var lastValue = _selectedIndex; SetProperty(ref _selectedIndex, value); SavedIndex = value; if (lastValue != value) SetSelectedIndex(value, false); } }
        public bool AddedItem { get; set; }
        public bool RemovedItem { get; set; }
        public int SavedIndex { get; set; }
        public bool IsMultiList { get; set; }
        protected virtual AddConnectionBaseViewModel AddConnectionViewModel { get; }


        #endregion

        #region Methods

        /// <summary>
        /// Builds one group titled with this dialog's Title, lets SearchAssistant add each
        /// connection as "type description: name" against the search text, then appends the group
        /// to the message's results.
        /// </summary>
        private void Search(SearchMessage message)
        {
            var searchElementsGroup =
                    new SearchedElementsGroup() { Header = Title };

            foreach (var connection in ConnectionsGroup)
            {
                SearchAssistant.AddSearchElement(this, Resource.Connections, connection.Type.EnumDescriptionToString() + ": " + connection.Name, searchElementsGroup, message.SearchText);
            }

            message.SearchElementsGroups.Add(searchElementsGroup);
        }

        /// <summary>
        /// One confirmation dialog shows the total count, then each item is removed with its own
        /// dialog turned off. An empty selection returns before any dialog opens.
        /// </summary>
        public async void RemoveConnectionsCommand(object elements)
        {
            var modelsCollection = ((IEnumerable)elements).Cast<ConnectionBase>().ToArray();
            if (!modelsCollection.Any())
                return;

            var removeDialogVm = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            var result = await _navigationService.Navigate<int, bool>(removeDialogVm, modelsCollection.Length);
            RemovedItem = true;
            if (!result)
            {
                OnCollectionChangeCancelled?.Invoke();
                return;
            }

            foreach (var connection in modelsCollection)
                await RemoveConnectionCommand(connection, false);

            RemovedItem = true;
        }

        /// <summary>
        /// Returns false only when the user cancels the dialog. A connection that is not in the
        /// list counts as removed and returns true.
        /// </summary>
        public async Task<bool> RemoveConnectionCommand(ConnectionBase connection, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeDialogVm = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                var result = await _navigationService.Navigate<int, bool>(removeDialogVm, 1);
                RemovedItem = true;
                if (!result)
                {
                    OnCollectionChangeCancelled?.Invoke();
                    return false;
                }
            }

            RemovedItem = true;

            var connIndex = ConnectionsGroup.IndexOf(connection);
            if (connIndex < 0)
                return true;

            // The replacement index is worked out before removal. Removing index 2 of 4 selects
            // index 1. Removing index 0 keeps index 0, which is now the former second item.
            var indexToSelect = connIndex;
            if (connIndex == 0)
                indexToSelect = 0;
            else if (connIndex > 0 && ConnectionsGroup.Count > 1)
                indexToSelect--;
            else
                indexToSelect = -1;

            // The selection moves only if the removed connection was the selected one. If the list
            // is now empty, SetSelectedIndex ignores index 0 because it is out of range.
            ConnectionsGroup.RemoveAt(connIndex);
            await RaisePropertyChanged(() => ConnectionsGroup);
            if (connection.IsSelected)
                SetSelectedIndex(indexToSelect);

            return true;
        }

        public void SelectConnectionCommand(ConnectionBase connectionBase)
        {
            SetSelectedIndex(ConnectionsGroup.IndexOf(connectionBase));
        }

        /// <summary>
        /// The add dialog is reused with the existing connection as its parameter. A null result
        /// means the user cancelled, and the list is left as it was.
        /// </summary>
        public async void EditConnectionCommand(ConnectionBase connection)
        {
            var modifiedConnection = await _navigationService.Navigate<object, ConnectionBase>(AddConnectionViewModel, connection);
            RemovedItem = true;
            if (modifiedConnection == null)
            {
                OnCollectionChangeCancelled?.Invoke();
                return;
            }
            _lastConnectionType = modifiedConnection.Type;

            // The replacement inherits the old selection flag. The index is looked up again after
            // ValidateGroup, because re-sorting can move the edited item.
            modifiedConnection.IsSelected = connection.IsSelected;
            var connIndex = ConnectionsGroup.IndexOf(connection);
            //reasignacion para que el listado se refleje el cambio (ver binding INotifyCollectionChanged)
            ConnectionsGroup[connIndex] = modifiedConnection;

            await RaisePropertyChanged(() => ConnectionsGroup);
            ValidateGroup();
            SetSelectedIndex(ConnectionsGroup.IndexOf(modifiedConnection));
        }

        /// <summary>
        /// The dialog is seeded with the last type that was added or edited, so a series of
        /// additions starts on the same type.
        /// </summary>
        public async void AddConnectionCommand()
        {
            var newConnection = await _navigationService.Navigate<object, ConnectionBase>(AddConnectionViewModel, _lastConnectionType);
            if (newConnection == null)
            {
                RemovedItem = true;
                OnCollectionChangeCancelled?.Invoke();
                return;
            }

            AddedItem = true;
            _lastConnectionType = newConnection.Type;
            ConnectionsGroup.Add(newConnection);
            await RaisePropertyChanged(() => ConnectionsGroup);

            ValidateGroup();
            // Re-sorting has already run, so the new item's index is only known after
            // ValidateGroup.
            SetSelectedIndex(ConnectionsGroup.IndexOf(newConnection));
        }

        /// <summary>
        /// Only OsmConnection instances are written back; other connection types in the list are
        /// dropped from config.OsmConnections. Clearing _resetConnections keeps CloseCommand from
        /// rolling the list back.
        /// </summary>
        public virtual void SaveConfigurationCommand()
        {
            if (!(_appConfigurationService.GetConfiguration() is AppConfigurationBase config))
                return;
            config.OsmConnections = _connectionsGroup.Where(e => e is OsmConnection).Cast<OsmConnection>().ToList();

            _messenger.Publish(new ConnectionSettingsSavedMessage(this));

            _resetConnections = false;
        }

        /// <summary>
        /// Without a save, the list goes back to the snapshot from Initialize, and the first
        /// connection selected in it is reselected. After a save, the selection is normalised so
        /// that only the last connection flagged IsSelected stays selected.
        /// </summary>
        public override Task CloseCommand()
        {
            if (_resetConnections)
            {
                ConnectionsGroup = new ObservableCollection<ConnectionBase>(_startingConnections);
                var selectedConnection = _startingConnections.FirstOrDefault(c => c.IsSelected);
                SelectConnectionCommand(selectedConnection);
            }
            else
            {
                var lastSelected = ConnectionsGroup.LastOrDefault(c => c.IsSelected);
                foreach (var connection in ConnectionsGroup)
                    connection.IsSelected = false;
                if (lastSelected != null)
                    lastSelected.IsSelected = true;
            }

            return base.CloseCommand();
        }

        /// <summary>
        /// Out-of-range indexes, including -1, do nothing. Otherwise the flag is cleared on every
        /// connection before the target is set, which leaves exactly one selected, and a
        /// DoEventsMessage is published.
        /// </summary>
        protected void SetSelectedIndex(int index, bool updateIndexProperty = true)
        {
            if (index < 0 || index >= ConnectionsGroup.Count)
                return;

            var connection = ConnectionsGroup[index];

            foreach (var c in ConnectionsGroup)
                c.IsSelected = false;

            connection.IsSelected = true;

            if (updateIndexProperty)
                SelectedIndex = index;

            _messenger.Publish(new DoEventsMessage(this));
        }

        /// <summary>
        /// Assigning a new collection through the property raises change notification for the whole
        /// list. OrderBy is stable, so connections of the same type keep their relative order.
        /// </summary>
        protected void ValidateGroup()
        {
            //Order list by type
            ConnectionsGroup = new ObservableCollection<ConnectionBase>(_connectionsGroup.OrderBy(e => e.Type));

            UpdateUsedGroups();
        }

        /// <summary>
        /// Every element must be an IGroupedModel, otherwise the cast throws. Each element gets a
        /// new ModelGroup with its own id and title plus the distinct group ids found across the
        /// list.
        /// </summary>
        protected void UpdateUsedGroups()
        {
            var groups = _connectionsGroup.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct();

            for (int i = 0; i < _connectionsGroup.Count; i++)
            {
                var collectionElement = (IGroupedModel)_connectionsGroup[i];
                collectionElement.Group =
                    new ModelGroup(collectionElement.Group.GroupId, collectionElement.Group.GroupTitle, groups);
            }
        }

        /// <summary>
        /// The flag is set before the base view logic runs.
        /// </summary>
        public override void ViewAppearing()
        {
            RemovedItem = true;
            base.ViewAppearing();
        }

        /// <summary>
        /// The snapshot is built from clones, so later edits to the live connections do not alter
        /// what CloseCommand restores. A reset stays pending until a save.
        /// </summary>
        public override Task Initialize()
        {
            var res = base.Initialize();
            _resetConnections = true;
            _startingConnections = ConnectionsGroup.Select(c => c.Clone() as ConnectionBase).ToList();

            return res;
        }

        /// <summary>
        /// The list is cleared first, so a configuration that is not an AppConfigurationBase leaves
        /// it empty instead of stale.
        /// </summary>
        protected virtual void InitializeAppConfiguration()
        {
            ConnectionsGroup.Clear();
            if (!(_appConfigurationService.GetConfiguration() is AppConfigurationBase config))
                return;

            foreach (var conn in config.OsmConnections)
                ConnectionsGroup.Add(conn);
        }

        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
        }

        #endregion

        #region Attributes

        private ObservableCollection<ConnectionBase> _connectionsGroup;
        private int _selectedIndex;
        /// <summary>
        /// Remembers the most recently added or edited connection type for the next add dialog.
        /// </summary>
        private ConnectionType _lastConnectionType;
        /// <summary>
        /// True between Initialize and a save; CloseCommand reads it to decide whether to restore
        /// _startingConnections.
        /// </summary>
        private bool _resetConnections;
        /// <summary>
        /// Cloned copy of the list taken in Initialize, restored on close when there has been no
        /// save.
        /// </summary>
        private ICollection<ConnectionBase> _startingConnections;
        private readonly IAppConfigurationService _appConfigurationService;

        #endregion
    }
}
