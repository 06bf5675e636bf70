/*
 * Backs the edit screen for one user: name and access-code fields, a checklist of the partitions
 * the user may arm and disarm, and the list of remote controllers and smart tags assigned to that
 * user. Data moves between the UserObservable in User and the device held by the data context.
 * ViewAppearing rebuilds the partition items from the device's partitions and reloads the
 * connected devices by matching each device's User. Checking a partition writes arm and disarm
 * access back into User.Partitions, and adding or removing devices changes each device's User and
 * KeeloqCounter.Resync. Init reads User when the panel supports code length, so it must run after
 * User is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain;
using Application.Core.Domain.Device;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using JetBrains.Annotations;
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;
using Application.Core.Domain.Users;
using VALNOTEC.Config.Two.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class UserBaseViewModel:BaseViewModel,IAddRemoveModel,ISearchViewModel,IPartitionHolderViewModel,IHasConnectedDevicesViewModel
    {
        #region ViewModel Specific Properties
        #region Model Properties
        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        public GroupListItemModel PartitionsGroup
        {
            get => _partitionsGroup;
            set => SetProperty(ref _partitionsGroup, value);
        }


        public ObservableCollection<object> ConnectedDevicesViewModels
        {
            get => _connectedDevicesViewModels;
            set => SetProperty(ref _connectedDevicesViewModels, value);
        }

        /// <summary>
        /// The setter copies the value into SavedIndex before raising the change, so SavedIndex
        /// always holds the last selection, including -1 once the list is empty.
        /// </summary>
        public int SelectedIndexConnectedDevice
        {
            get => _selectedIndexConnectedDevice;
            set
            {
                SavedIndex = value;
                SetProperty(ref _selectedIndexConnectedDevice, value);
            }
        }
        #endregion

        #region Fields
        private GroupListItemModel _generalOptionsGroup = new GroupListItemModel{Text = Resource.Details};
        private GroupListItemModel _partitionsGroup = new GroupListItemModel {Text = Resource.Partitions};
        protected readonly TextListItemModel _name = new TextListItemModel(31) {Text = Resource.Name};
        /// <summary>
        /// Built in the constructor rather than inline because it needs _messenger and a validation
        /// delegate bound to this instance.
        /// </summary>
        protected readonly PasswordTextListItemModel _code;

        private ObservableCollection<object> _connectedDevicesViewModels;

        private int _selectedIndexConnectedDevice;

        private UserObservable _user;

        /// <summary>
        /// Starts at 7, matching the length given to _code, until Init reads the panel's setting.
        /// </summary>
        protected int _maxCodeLength;
        protected bool _supportsCodeLength;
        private IEnumerable<IRemoteController> _connectedRemotes;
        private IEnumerable<ISmartTag> _connectedSmartTags;
        #endregion  
        #endregion


        public override string Title
        {
            // Derived from User on every read, so it throws if read before User is assigned; the
            // setter ignores assignments.
            get { return User.DisplayName; }
            set { }
        }
        public bool AddedItem { get; set; }
        public bool RemovedItem { get; set; }
        public int SavedIndex { get; set; } = 0;
        public bool IsMultiList { get; set; }
        public DeviceProperties DeviceProperties { get; protected set; }

        /// <summary>
        /// The connected-devices section applies when the panel supports either remote controllers
        /// or AvaKey.
        /// </summary>
        public bool DisplayConnectedDevices => _context.CurrentContext.Properties.Support.RemoteController || _context.CurrentContext.Properties.Support.AvaKey;
        public UserObservable User
        {
            get => _user;
            set { SetProperty(ref _user, value); }
        }

        public bool IsAdmin => User.Category == UserCategoryType.Administrator; //this can change from panel to panel, so calculate it instead of having it as property on the user

        /// <summary>
        /// Derived view models override this to add their own validation; the base accepts
        /// everything.
        /// </summary>
        public virtual bool Validates => true;

        protected readonly IDataContext _context;
        protected readonly IMemoryMapService _memoryMapService;

        #region Ctor
        public UserBaseViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _maxCodeLength = 7;
            _memoryMapService = memoryMapService;
            _context = context;
            // IsProperUserCode is attached as the field's validator, so each entered code is
            // checked against the panel's length rule and against the other users' codes.
            _code = new PasswordTextListItemModel(7,_messenger)
            {
                Text = Resource.AccessCode,
                Hint = Resource.AccessCodeHint,
                ValueRegexAction = IsProperUserCode
            };

            ConnectedDevicesViewModels = new ObservableCollection<object>();
            ConnectedDevicesViewModels.CollectionChanged += ConnectedDevicesViewModels_CollectionChanged; //must keep this here vs. as a unit test
        }

        /// <summary>
        /// Re-raises the property change so bindings on ConnectedDevicesViewModels refresh on adds
        /// and removes, not only when the whole collection is replaced.
        /// </summary>
        private void ConnectedDevicesViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => ConnectedDevicesViewModels);
        }
        #endregion

        #region Lifetime functions
        public override void ViewAppearing()
        {
            // Each time the view appears, the code is masked again and the length limit is
            // reapplied, because Init or UpdateCodeLength may have changed _maxCodeLength since
            // the field was built.
            _code.DisplayValue = false;
            _code.MaxLength = _maxCodeLength;

            RefreshPartitions();
            UpdateConnectedDevicesDisplay();
        }

        private void UpdateConnectedDevicesDisplay()
        {
            // Clearing first notifies views bound to the old collection before it is replaced
            // below.
            ConnectedDevicesViewModels.Clear();
                     
            var observableDevice = _context.ObservableDevice;
            // The static object.Equals tolerates a null User on either side, so unassigned devices
            // are simply filtered out instead of throwing.
            _connectedRemotes = observableDevice.RemoteControllers.Where(rc => object.Equals(rc.User, User)); //changed from reference to object equality
            _connectedSmartTags = observableDevice.SmartTags.Where(rc => object.Equals(rc.User, User)); //changed from reference to object equality
                
            //handle sorting, and how it behave with smart tags.  
            var tempRemoteDictionary = new SortedList<int, object>();
            // Each SortedList orders one kind of device by Id; Add throws ArgumentException if two
            // devices of the same kind share an Id.
            var tempSmartTagDictionary = new SortedList<int, object>();

            //Add Remote Controllers to temporary array for sorting
            foreach (var remote in _connectedRemotes)
                tempRemoteDictionary.Add((int) remote.Id, remote);
            foreach (var tag in _connectedSmartTags)
                tempSmartTagDictionary.Add((int)tag.Id, tag);

            // Smart tags come first, then remotes, each sorted by Id. For example, tags with Ids 5
            // and 2 and a remote with Id 1 give the order tag 2, tag 5, remote 1.
            IEnumerable<object> connectedDevives = tempSmartTagDictionary.Values.Concat(tempRemoteDictionary.Values);
            // A new collection replaces the old one, so the change handler has to be attached
            // again on the following line.
            ConnectedDevicesViewModels = new ObservableCollection<object>(connectedDevives);
            ConnectedDevicesViewModels.CollectionChanged +=
                ConnectedDevicesViewModels_CollectionChanged; //must keep this here vs. as a unit test
            UpdateConnectedDevicesGroups();
        }

        private void UpdateConnectedDevicesGroups()
        {
            // The query is deferred and is re-run each time it is enumerated, but each new group
            // keeps its GroupId, so the set of ids stays the same throughout the loop. Cast throws
            // if any item is not an IGroupedModel.
            var usedGroupIds = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct();
            for (var i = 0; i < ConnectedDevicesViewModels.Count; i++)
            {
                var changedInfoModel = ConnectedDevicesViewModels[i] as IGroupedModel;
                // Each item gets a fresh ModelGroup with its own id and title plus the distinct
                // ids of every group currently in the list.
                changedInfoModel.Group = new ModelGroup(changedInfoModel.Group.GroupId, changedInfoModel.Group.GroupTitle, usedGroupIds);
            }
        }

        public async void AddDeviceCommand()
        {

            // Candidates are devices already assigned to this user plus unassigned ones, ordered
            // by their wireless device number.
            var remotesAndSmartTags =
                _context.ObservableDevice.RemoteControllers.Where(rc => rc.User.Equals(User) || rc.User.Equals(UserFactory.GetUnassignedUser()))
                .OrderBy(rc => rc.WirelessDevice.Number).Cast<object>();
            var smartTags =
                _context.ObservableDevice.SmartTags.Where(st => st.User.Equals(User) || st.User.Equals(UserFactory.GetUnassignedUser()))
                .OrderBy(s => s.WirelessDevice.Number).Cast<object>();

            var allAvialableDevices = smartTags.Concat(remotesAndSmartTags);
            // With no candidates, the picker is not opened; an alert snackbar is shown instead.
            if (!allAvialableDevices.Any())
            {
                _messenger.Publish(new SnackBarMessage(this,
                    SnackBarMessageFactory.AlertMessage(Resource.NoDevicesToAdd)));
                return;
            }
            var addUserDeviceMenu = Mvx.IoCProvider.IoCConstruct<AddDeviceToUserViewModel>();
            addUserDeviceMenu.CallerUser = User;

            // The picker receives the candidate list and returns the chosen devices; a null result
            // (cancelled) leaves every assignment unchanged.
            var result = await _navigationService.Navigate<IEnumerable<object>, IEnumerable<object>>(addUserDeviceMenu,allAvialableDevices);
            if (result is null)
                return;
            // The loop changes User, which the candidate filter reads, so the query is
            // materialised first. Every candidate is reset to unassigned, and the selection is
            // then reassigned, so deselected devices end up unassigned. Example: the user had A
            // and B and picks B and C; A becomes unassigned, while B and C belong to the user.
            foreach (var element in allAvialableDevices.ToArray())
            {
                if (!(element is IUserAssignableWirelessDevice addDevice)) continue;
                addDevice.User = UserObservable.GetUnassignedUser();
                // Resync is kept equal to the id of the owning user, here the unassigned user id,
                // narrowed to ushort.
                addDevice.WirelessDevice.KeeloqCounter.Resync = (ushort)UserFactory.UnassignedUserId;
            }

            foreach (var element in result)
            {
                // we want to assign kee/push buttons and smart tags to the user
                if (element is IRemoteController remote)
                {
                    // Both the element returned by the picker and the device found by Id in the
                    // context are updated, so the context's device changes even if the picker
                    // returned another instance; First throws if no device has that Id.
                    remote.User = (IUser)User;
                    remote.WirelessDevice.KeeloqCounter.Resync = (ushort) User.Id;

                    var realDevice = (IUserAssignableWirelessDevice)_context.ObservableDevice.RemoteControllers.First(rc => rc.Id == remote.Id);
                    realDevice.User = User;
                    realDevice.WirelessDevice.KeeloqCounter.Resync = (ushort)User.Id;
                }
                if (element is ISmartTag smartTag)
                {
                    smartTag.User = (IUser)User;

                    smartTag.WirelessDevice.KeeloqCounter.Resync = (ushort)User.Id;

                    var realDevice = (IUserAssignableWirelessDevice) _context.ObservableDevice.SmartTags.First(st => st.Id == smartTag.Id);
                    realDevice.User = User;
                    realDevice.WirelessDevice.KeeloqCounter.Resync = (ushort)User.Id;
                }
            }

            // Rebuilds the list and its groups from the context, so the screen reflects the new
            // assignments.
            UpdateConnectedDevicesDisplay();
        }

        public async void RemoveDevicesCommand(object elements)
        {
            // The argument must be enumerable; it is copied to an array so later removals from the
            // list do not affect it.
            var modelsCollection = ((IEnumerable)elements).Cast<object>().ToArray();  
                     
            // Group ids are taken before removal so groups that disappear can be detected
            // afterwards.
            var previousUsedGroupIds = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct().ToArray();
            if (modelsCollection.Length > 0)
            {
                var dialog = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                // The dialog receives the number of selected items; a false result cancels, and
                // nothing is removed.
                if (!await _navigationService.Navigate<int,bool>(dialog,modelsCollection.Length))
                    return;

                RemoveDevices(modelsCollection);
            }

            var usedGroupIds = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct().ToArray();
            // When nothing was selected, both snapshots are equal.
            IEnumerable<long> unusedGroupIds = previousUsedGroupIds.DifferenceWith(usedGroupIds);
            if (unusedGroupIds.Any())
                ConnectedDevicesGroupsChanged();
        }


        /// <summary>
        /// Devices are removed one at a time, so the selection is adjusted after each removal.
        /// </summary>
        public void RemoveDevices(object[] modelsCollection)
        {
            foreach (var connectedDeviceModel in modelsCollection)
                RemoveDeviceCommand(connectedDeviceModel);
        }

        public void RemoveDeviceCommand(object deviceViewModelObject)
        {

            // Items that are not UserAssignableDeviceObservable are skipped without any change.
            if (!(deviceViewModelObject is UserAssignableDeviceObservable deviceViewModel))
                return;

            //Remove user from remote or smart tag
            var selectedIndex = ConnectedDevicesViewModels.IndexOf(deviceViewModel);
            // The index is read before removal so the selection can move to a neighbour of the
            // removed device.
            deviceViewModel.User = UserFactory.GetUnassignedUser();
            // Resync follows the owner, so it is reset to the unassigned user id together with
            // User.
            deviceViewModel.WirelessDevice.KeeloqCounter.Resync = (ushort)UserFactory.UnassignedUserId;

            ConnectedDevicesViewModels.Remove(deviceViewModel);
            RemovedItem = true;
            if (ConnectedDevicesViewModels.Count > 0)
            {
                // Example: in a list of three, removing index 2 leaves a count of 2, which equals
                // the index, so selection moves to index 1; removing index 0 selects the item that
                // moved into slot 0. A device not found in the list gives an index of -1, and that
                // value is kept.
                if (ConnectedDevicesViewModels.Count == selectedIndex)
                    selectedIndex--;

                SelectedIndexConnectedDevice = selectedIndex;
            }
            else
            {
                // An empty list means no selection.
                SelectedIndexConnectedDevice = -1;
            }
        }


        protected void Init()
        {
            // When the panel supports code length, the device's AccessCodeLength sets the maximum;
            // otherwise 7 is kept.
            _supportsCodeLength = _context.CurrentContext.Properties.Support.AccessCodeLength;
            _maxCodeLength = _supportsCodeLength ? _context.ObservableDevice.AccessCodeLength : 7;
            _code.MaxLength = _maxCodeLength;
            // ExtraData links the code field back to this view model.
            _code.ExtraData = this;
            // Fits the user's current code to the maximum length found above.
            UpdateCodeLength(_maxCodeLength);
        }

        public void UpdateCodeLength(int newCodeLength)
        {
            // Without code-length support, the code and _maxCodeLength are left untouched.
            if (!_supportsCodeLength) return;
            User.Code = User.GetUpdatedCode(newCodeLength);
            // The reworked code is written to both User and the field so the displayed value
            // matches the stored one.
            _code.Value = User.Code;
            _maxCodeLength = newCodeLength;
        }


        protected void UpdatePartitionDisplay()
        {
            // PartitionInfo is rebuilt from every partition item, so this must run after Items has
            // been replaced; Cast throws if an item is not a CheckableListItemModel.
            User.PartitionInfo = 
            PartitionHelper.CreatePartitionInfo(PartitionsGroup.Items.Cast<CheckableListItemModel>().ToList());
        }

        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
        }
        #endregion

        private bool IsProperUserCode(string code)
        {
            // The && binds tighter than ||, so the length check applies only when the panel
            // supports code length. Example: with a device length of 4, the code 123 is rejected
            // even if it is valid code text.
            if (!Functions.IsCodeText(code) ||
                _context.CurrentContext.Properties.Support.AccessCodeLength &&
                _context.ObservableDevice.AccessCodeLength != code.Length)
            {
                _code.ErrorMessage = Resource.TextBoxValidationError;
                return false;
            }
            // The current user is excluded by Id so that the user's own code never counts as a
            // conflict; every other user's code must pass IsAvialableCode.
            var result = _context.ObservableDevice.Users.Where(u => u.Id != User.Id).Select(u => u.Code).All(c => code.IsAvialableCode(c));
            _code.ErrorMessage = Resource.CodeAlreadyUsed;
            return result;
        }


        /// <summary>
        /// Works in four passes. Items whose partition no longer exists on the device get their
        /// access entry zeroed. The remaining items are rebuilt as new movable items, keeping Id
        /// and visibility. Device partitions not yet listed are added as visible items. Finally the
        /// list is sorted and change actions are wired up.
        /// </summary>
        protected virtual void RefreshPartitions()
        {
            foreach (var partitionItem in PartitionsGroup.Items)
            {
                if (_context.ObservableDevice.Partitions.Count(e => e.Id == partitionItem.Id) == 0)
                {
                    // Zeroing the entry removes arm and disarm access for a partition that the
                    // device no longer has.
                    User.Partitions[partitionItem.Id] = 0;
                }
            }
            PartitionsGroup.Items = (PartitionsGroup.Items.Cast<CheckableListItemModel>()
                .Where(e => _context.ObservableDevice.Partitions.Count(x => x.Id == e.Id) > 0)
                .Select(e => (Application.Core.MvvmApp.Models.ListModels.ListItemModel)new MovableCheckableListItemModel
            {
                // An existing entry is checked when its value is above zero; with no entry, only
                // an administrator starts checked. Example: entry 0 gives unchecked, and no entry
                // for an administrator gives checked.
                Checked = User.Partitions.ContainsKey(_context.ObservableDevice.Partitions.Single(x => x.Id == e.Id).Id)
                    ? User.Partitions[_context.ObservableDevice.Partitions.Single(x => x.Id == e.Id).Id] > 0
                    : User.Category == UserCategoryType.Administrator,
                Id = e.Id,
                IsVisible = e.IsVisible,
                Text = _context.ObservableDevice.Partitions.Single(x => x.Id == e.Id).DisplayName,
                ExtraData = _context.ObservableDevice.Partitions.Single(x => x.Id == e.Id)
            }).ToList());

            // Adds partitions present on the device but missing from the list, so newly created
            // partitions appear without a separate refresh.
            foreach (var partition in _context.ObservableDevice.Partitions)
            {
                if (PartitionsGroup.Items.Count(x => x.Id == partition.Id) <= 0)
                {
                    PartitionsGroup.Items.Add(new MovableCheckableListItemModel
                    {
                        IsVisible = true,
                        Text = partition.DisplayName,
                        Id = (int) partition.Id,
                        Checked =
                            User.Partitions.ContainsKey((int) partition.Id)
                                ? User.Partitions[(int) partition.Id] > 0
                                : User.Category == UserCategoryType.Administrator,
                        ExtraData = partition
                        
                    });
                }
            }
            // Sorting by Id gives one order no matter which pass added an item.
            PartitionsGroup.Items = PartitionsGroup.Items.OrderBy(e => e.Id).ToList();
            foreach (var item in PartitionsGroup.Items)
            {
                if (item is CheckableListItemModel checkableListItem)
                {
                    // The foreach variable is fresh on each iteration, so each action captures its
                    // own item.
                    item.ChangeStateAction = () => SetPartition(checkableListItem);
                }
            }
            UpdatePartitionDisplay();
        }

        /// <summary>
        /// A single checkbox grants or revokes both arm and disarm access together. An entry is
        /// created first so the setters have a key to update.
        /// </summary>
        private void SetPartition(CheckableListItemModel partitionItem)
        {
            if (!User.Partitions.ContainsKey((short)partitionItem.Id))
            {
                User.Partitions[partitionItem.Id] = 0;
            }
            User.SetPartitionArmAccess((short)partitionItem.Id, partitionItem.Checked);
            User.SetPartitionDisarmAccess((short)partitionItem.Id, partitionItem.Checked);
            UpdatePartitionDisplay();
        }

        /// <summary>
        /// Passes both groups, the search text and the user's display name to
        /// SearchAssistant.AddGroup, adding the matches from this screen to the result group.
        /// </summary>
        public virtual void Search([NotNull] BaseViewModel sender, SearchMessage message,
            SearchedElementsGroup searchedElementGroup)
        {
            // Search General Options Group
            SearchAssistant.AddGroup(sender, _generalOptionsGroup,
                searchedElementGroup, message.SearchText, User.DisplayName, this);

            //Search partitions
            SearchAssistant.AddGroup(sender, _partitionsGroup,
                 searchedElementGroup, message.SearchText, User.DisplayName, this);
        }

        public void NavigateConnectedDeviceCommand(object element)
        {
            // A null selection is ignored; otherwise the menu message carries the chosen device
            // under the zones-and-devices entry.
            if (element is null)
                return;
            _messenger.Publish(new LeftMenuSelectMessage(this, MenuItemType.ZonesAndDevices,element));
        }

        public void NavigateConnectedPartitionCommand(object element)
        {
            // Same as the device case, but targeting the partitions menu entry.
            if (element is null)
                return;
            _messenger.Publish(new LeftMenuSelectMessage(this, MenuItemType.Partitions,element));
        }

        public void ConnectedDevicesGroupsChanged()
        {

        }
    }
}
