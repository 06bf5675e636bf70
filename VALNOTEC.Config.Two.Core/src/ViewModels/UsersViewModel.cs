/*
 * Holds the administrator and regular user view models for the current configuration and keeps at
 * most one of the two lists selected. A new-configuration message rebuilds both lists from the
 * device's active users, creating a default administrator if none exists. Adding or removing a
 * user updates both the view model list and the device's user list. UpdateContext rebuilds a
 * Talrolor device's user table slot by slot, keyed by Id. Shortening the access code is checked
 * for collisions and rolled back on a clash. Entering the page needs a stored admin code that
 * matches, or else a dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using JetBrains.Annotations;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class UsersViewModel : BaseViewModel, IAddRemoveModel, IContextUpdater, IPartitionSynchronizer
    {
        private bool _isIntallerMode;

        public bool IsIntallerMode
        {
            get => _isIntallerMode;
            set => SetProperty(ref _isIntallerMode, value);
        }

        private BaseViewModel _selectedUser;
        private int _selectedIndexUser;
        private int _selectedIndexAdmin;
        private ObservableCollection<AdminViewModel> _adminViewModels;
        private ObservableCollection<UserViewModel> _userViewModels;
        private readonly IDataContext _context;
        private readonly IUserService _userService;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IAppConfigurationService _appConfigurationService;

        public BaseViewModel SelectedUser
        {
            get => _selectedUser;
            set => SetProperty(ref _selectedUser, value);
        }

        public int SelectedIndexUser
        {
            get => _selectedIndexUser;
            set
            {
                // SavedIndex records every value given to this setter, including -1.
                SavedIndex = value;

                // Selecting a user (index 0 or above) clears the admin selection, and the admin
                // setter does the reverse. The -1 passed across does not call back into the first
                // setter, so the two cannot loop.
                if (value >= 0)
                {
                    SelectedIndexAdmin = -1;
                }

                SetProperty(ref _selectedIndexUser, value);
            }
        }

        public int SelectedIndexAdmin
        {
            get => _selectedIndexAdmin;
            set
            {
                if (value >= 0)
                {
                    SelectedIndexUser = -1;
                }

                SetProperty(ref _selectedIndexAdmin, value);
            }
        }

        public ObservableCollection<AdminViewModel> AdminViewModels
        {
            get => _adminViewModels;
            set => SetProperty(ref _adminViewModels, value);
        }

        public ObservableCollection<UserViewModel> UserViewModels
        {
            get => _userViewModels;
            set => SetProperty(ref _userViewModels, value);
        }

        /// <summary>
        /// Administrators come first, then users, and the sequence is rebuilt on each access, so it
        /// always reflects the current collections.
        /// </summary>
        private IEnumerable<UserBaseViewModel> _allUsers =>
            AdminViewModels.Cast<UserBaseViewModel>().Concat(UserViewModels);

        public bool AddedItem { get; set; }

        public bool RemovedItem { get; set; }

        public bool IsMultiList { get; set; } = true;

        public int SavedIndex { get; set; }

        /// <summary>
        /// The limit is the device's user slots minus administrators: 32 slots, 1 admin and 5 users
        /// shows "Users  5/31".
        /// </summary>
        public string UsersHeaderText =>
            $"{Resource.Users}  {UserViewModels.Count}/{_context.ObservableDevice.Counts.Users - AdminViewModels.Count}";

        public UsersViewModel(IUserService userService,
            IMemoryMapService memoryMapService,
            IDataContext context, IAppConfigurationService appConfigurationService)
        {
            _context = context;
            _userService = userService;

            _memoryMapService = memoryMapService;
            _appConfigurationService = appConfigurationService;
            // -1 in both indices means nothing is selected.
            _selectedIndexAdmin = -1;
            _selectedIndexUser = -1;
            Title = Resource.Users;
            // AdminViewModels is created only here. UserViewModels is replaced later by
            // CreateObservableCollections and AddUser.
            AdminViewModels = new ObservableCollection<AdminViewModel>();
            CreateObservableCollections();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<RemoveUserMessage>(RemoveUser));
            _subscriptionTokens.Add(_messenger.Subscribe<AccessCodeLengthChangedMessage>(AccessCodeLengthChanged));
        }

        private async void AccessCodeLengthChanged(AccessCodeLengthChangedMessage message)
        {
            if (message.OldLength == message.NewLength)
            {
                return;
            }

            // The sequence is lazy, so the final loop sees whatever the collections hold at that
            // point.
            var users = AdminViewModels.OfType<UserBaseViewModel>().Concat(UserViewModels);

            var successChange = false;

            if (message.NewLength < message.OldLength)
            {
                // Every code is first cut to the new length, and the cut codes are then compared
                // in pairs.
                var existingCodes = users.Select(vm =>
                {
                    var code = vm.User.GetUpdatedCode(message.NewLength);

                    return code;
                }).ToList();

                for (var i = 0; i < existingCodes.Count; i++)
                {
                    var code = existingCodes[i];
                    // Code i is checked against every other code, and Functions.IsAvialableCode
                    // returning false counts as a clash. With three users, i = 0 is compared with
                    // codes 1 and 2, and the first clash found aborts the change.
                    var exists = existingCodes.Where((s, si) => si != i).Any(c => !Functions.IsAvialableCode(code, c));

                    // The loop returns on the first clash, so reaching the assignment after it
                    // means no pair clashed.
                    successChange = !exists;
                    if (exists)
                    {
                        // Rollback restores the old length on the device and, when supported, in
                        // the memory map. It then shows an error and republishes with both lengths
                        // set to the old value, which this handler ignores through the equality
                        // check at the top.
                        _context.ObservableDevice.AccessCodeLength = message.OldLength;

                        if (_context.CurrentContext.Properties.Support.AccessCodeLength)
                        {
                            _memoryMapService.SetParam<TalrolorUserCodeLength>(_context.CurrentContext.Config,
                                (byte) _context.ObservableDevice.AccessCodeLength);
                        }

                        var vm = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
                        vm.Title = Resource.Error;
                        vm.InfoMessage = Resource.UserAccessCodeCannotBeShortened;
                        vm.IsError = true;
                        await _navigationService.Navigate(vm);

                        _messenger.Publish(new AccessCodeLengthChangedMessage(this)
                        {
                            NewLength = message.OldLength, OldLength = message.OldLength
                        });

                        return;
                    }
                }

                successChange = true;
            }
            else if (message.NewLength > message.OldLength)
            {
                successChange = true;
            }

            if (successChange)
            {
                foreach (var vm in users)
                {
                    // Codes change only after every check has passed; lengthening needs no check.
                    vm.UpdateCodeLength(message.NewLength);
                }
            }
        }

        /// <summary>
        /// If no user matches, nothing is removed; the callback only runs after the removal is
        /// confirmed.
        /// </summary>
        private async void RemoveUser(RemoveUserMessage message)
        {
            // SingleOrDefault throws if two view models hold equal users.
            var userVm = UserViewModels.SingleOrDefault(e => e.User.Equals(message.User));
            if (userVm == null)
            {
                return;
            }

            // RemoveCommand returns false when the confirmation dialog is declined, so the
            // callback is skipped.
            if (await RemoveCommand(userVm))
            {
                message.RemovedAction.Invoke();
            }
        }


        /// <summary>
        /// IndexOf gives -1 for a model not in its list, which clears that list's selection without
        /// touching the other list.
        /// </summary>
        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            if (viewModel is AdminViewModel adminViewModel)
            {
                var index = _adminViewModels.IndexOf(adminViewModel);
                SelectedIndexAdmin = index;
            }
            else if (viewModel is UserViewModel userViewModel)
            {
                var index = _userViewModels.IndexOf(userViewModel);
                SelectedIndexUser = index;
            }
        }

        private void Search(SearchMessage message)
        {
            // Users contribute search results only when an admin code is stored.
            if (_appConfigurationService.GetAdminCode() != null)
            {
                var group = new SearchedElementsGroup {Header = Title};
                foreach (var userBaseViewModel in _allUsers)
                {
                    userBaseViewModel.Search(this, message, group);
                }

                message.SearchElementsGroups.Add(group);
            }
        }

        private void CreateObservableCollections()
        {
            UserViewModels = new ObservableCollection<UserViewModel>();
            // Every new collection needs this handler so that adding or removing users refreshes
            // the header count.
            UserViewModels.CollectionChanged += UserViewModels_CollectionChanged;
        }

        private void UserViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => UserViewModels);
            RaisePropertyChanged(() => UsersHeaderText);
        }

        public override void ViewAppearing()
        {
            RemovedItem = true;
            // With no user selected, the first administrator becomes the selection and its view
            // appears.
            if (AdminViewModels.Count > 0 && SelectedIndexUser == -1)
            {
                SelectedIndexAdmin = 0;
                SelectedUser = AdminViewModels[0];
                SelectedUser?.ViewAppearing();
            }

            foreach (var vm in _allUsers)
            {
                vm.ViewAppearing();
            }
        }

        public override async Task<bool> BeforeNavigate()
        {
            // The device's Administrator user is preferred, with the first admin view model as
            // fallback, for example the default administrator that Initialize creates.
            IUser adminUser = _context.ObservableDevice.Users.FirstOrDefault(user => user.Category == UserCategoryType.Administrator);
            if (adminUser == null)
            {
                adminUser = AdminViewModels.FirstOrDefault()?.User;
            }

            return await CheckCode(adminUser);
        }

        public void AddUserCommand()
        {
            try
            {
                var index = _userService.GetFirstIndex();
                // The factory gets every existing code and the current code length. A
                // MissingFieldException from anywhere in this block is shown as a snackbar alert
                // instead.
                var user = UserFactory.GetUser((byte) index, _context.ObservableDevice.Users.Select(u => u.Code),
                    _context.ObservableDevice.AccessCodeLength);
                var partitions = _context.ObservableDevice.Partitions;
                var userObservable = new UserObservable(user, partitions.Count, _context.ObservableDevice.Support.A1D8UserIds);
                // Arm and disarm access for each partition starts from that partition's IsDefault
                // flag.
                for (var j = 0; j < partitions.Count; j++)
                {
                    var id = partitions[j].Id;
                    userObservable.SetPartitionArmAccess(id, partitions[j].IsDefault);
                    userObservable.SetPartitionDisarmAccess(id, partitions[j].IsDefault);
                }

                // updateContext = true also adds the user to the device and re-sorts the list by
                // Id.
                AddUser(userObservable, true);

                AddedItem = true;
                // The new row is selected at index - 1 of the Id-sorted list, so GetFirstIndex
                // returning 3 selects row 2.
                SelectedIndexUser = index - 1;
                SelectedIndexAdmin = -1;
            }
            catch (MissingFieldException e)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(e.Message)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Child view models are disposed after the base, covering both administrators and
            // users.
            foreach (var userBaseViewModel in _allUsers)
            {
                userBaseViewModel.Dispose();
            }
        }

        /// <summary>
        /// The argument is a single view model, a list of selected view models, or null. A single
        /// item is navigated to, several items clear SelectedUser, and an empty list clears
        /// SelectedUser only when neither list has a selection.
        /// </summary>
        public async void SetContentCommand(object userViewModels)
        {
            if (userViewModels == null)
            {
                return;
            }

            if (userViewModels is BaseViewModel vm)
            {
                vm.ViewAppearing();
                await _navigationService.Navigate(vm);
                return;
            }

            var model = ((IList) userViewModels).Cast<BaseViewModel>();

            if (model.Any())
            {
                if (model.Count() > 1)
                {
                    SelectedUser = null;
                }
                else
                {
                    model.ElementAt(0).ViewAppearing();
                    await _navigationService.Navigate(model.ElementAt(0));
                }
            }
            else if (SelectedIndexAdmin == -1 && SelectedIndexUser == -1)
            {
                SelectedUser = null;
            }
        }

        /// <summary>
        /// Removes the user from the list, disposes it and removes it from the device, then moves
        /// the selection to a neighbouring row.
        /// </summary>
        public async Task<bool> RemoveCommand([NotNull] UserViewModel userViewModel, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                var dialogVM = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                if (!await _navigationService.Navigate<int, bool>(dialogVM, 1))
                {
                    return false;
                }
            }

            // The index is taken before removal. Removing row 3 of 4 leaves a count of 3, equal to
            // the index, so row 2 is selected. Removing row 1 keeps index 1, which now holds the
            // next user.
            var removeIndex = UserViewModels.IndexOf(userViewModel);
            UserViewModels.Remove(userViewModel);
            userViewModel.Dispose();
            _context.ObservableDevice.Users.Remove(userViewModel.User);
            if (UserViewModels.Count > 0)
            {
                if (UserViewModels.Count == removeIndex)
                {
                    removeIndex--;
                }

                SelectedIndexUser = removeIndex;
            }
            else
            {
                // When no users remain, the selection falls back to the first administrator.
                SelectedIndexAdmin = 0;
                SelectedIndexUser = -1;
            }


            return true;
        }

        public async void RemoveUsersCommand(object elements)
        {
            // One confirmation covers every selected user, and each removal then runs with its own
            // dialog suppressed.
            var modelsCollection = ((IList) elements).Cast<UserViewModel>().ToArray();
            if (modelsCollection.Length != 0)
            {
                var dialogVM = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                if (!await _navigationService.Navigate<int, bool>(dialogVM, modelsCollection.Length))
                {
                    return;
                }


                foreach (var userViewModel in modelsCollection)
                {
                    await RemoveCommand(userViewModel, false);
                }

                RemovedItem = true;
            }
        }

        private void Initialize(NewConfigurationMessage message)
        {
            Clear();

            // Installer mode follows the authorization type of the current context.
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;

            foreach (var user in _context.ObservableDevice.Users)
            {
                // Inactive users get no view model, so UpdateContext later fills their Id slots
                // with unassigned users.
                if (user.IsActive)
                {
                    if (user.Category == UserCategoryType.Administrator)
                    {
                        AddAdministrator(user);
                    }
                    else
                    {
                        AddUser(user);
                    }
                }
            }

            if (AdminViewModels.Count == 0)
            {
                // The default administrator is built from the partition count and the code length
                // stored in the memory map.
                var codeLength = _memoryMapService.GetParam<TalrolorUserCodeLength>(_context.CurrentContext.Config).Value;
                var adminUser = UserFactory.GetAdministrator(
                    _context.CurrentContext.Counts.Partitions,
                    codeLength);
                AddAdministrator(adminUser);
            }
        }

        private void Clear()
        {
            // Only user view models are disposed and replaced here. Administrators are replaced by
            // AddAdministrator.
            foreach (var userViewModel in UserViewModels)
            {
                userViewModel.Dispose();
            }

            CreateObservableCollections();
            SelectedUser = null;
        }

        private void AddAdministrator(IUser user)
        {
            var obs = GetAdminObservable(user);
            obs.DisplayCategory = _context.CurrentContext.Properties.Support.UserCategory;
            // Clearing first keeps a single administrator, so if several active administrators
            // exist, the last one added wins.
            AdminViewModels.Clear();
            var vm = Mvx.IoCProvider.IoCConstruct<AdminViewModel>();
            vm.Initialize(obs);
            AdminViewModels.Add(vm);
        }

        private void AddUser(IUser user, bool updateContext = false)
        {
            var obs = GetUserObservable(user);
            obs.DisplayCategory = _context.CurrentContext.Properties.Support.UserCategory;
            var vm = Mvx.IoCProvider.IoCConstruct<UserViewModel>();
            vm.Initialize(obs);
            UserViewModels.Add(vm);
            if (updateContext)
            {
                _context.ObservableDevice.Users.Add(user);
                // Sorting by Id creates a new collection. The handler is therefore attached again
                // and invoked by hand with null arguments to refresh the bindings.
                UserViewModels = new ObservableCollection<UserViewModel>(UserViewModels.OrderBy(e => e.User.Id));
                UserViewModels.CollectionChanged += UserViewModels_CollectionChanged;
                UserViewModels_CollectionChanged(this, null);
            }
        }

        private UserObservable GetAdminObservable(IUser user)
        {
            // An existing UserObservable is reused as is; any other user is wrapped in a new
            // AdminObservable.
            return user is UserObservable observable
                ? observable
                : new AdminObservable(user, _context.ObservableDevice.Partitions.Count, _context.ObservableDevice.Support.A1D8UserIds);
        }

        private UserObservable GetUserObservable(IUser user)
        {
            // An existing UserObservable is reused as is; any other user is wrapped in a new one.
            return user is UserObservable observable
                ? observable
                : new UserObservable(user, _context.ObservableDevice.Partitions.Count, _context.ObservableDevice.Support.A1D8UserIds);
        }

        private async Task<bool> CheckCode(IUser adminUser)
        {
            var adminCode = _appConfigurationService.GetAdminCode();
            // A stored admin code equal to the admin's code skips the dialog. Otherwise the
            // dialog's result decides access.
            if (adminCode != null && adminCode == adminUser.Code)
            {
                return true;
            }

            var accesToModifyVm = Mvx.IoCProvider.IoCConstruct<AccessToModifyUsersDialogViewModel>();
            accesToModifyVm.Title = Resource.AccessToModifyUsers;
            return await _navigationService.Navigate<IUser, bool>(accesToModifyVm, adminUser);
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Devices that are not Talrolor are left unchanged and no message is published.
            if (!(device is ITalrolorDevice talrolor))
            {
                return;
            }

            talrolor.Users?.Clear();
            // Slots run from Id 0 to Counts.Users - 1. With 4 slots and view models for Ids 0 and
            // 2, slots 1 and 3 get unassigned users. When validates is true, an invalid view model
            // adds no entry for its Id.
            for (var i = 0; i < device.Counts.Users; i++)
            {
                var vm = _allUsers.FirstOrDefault(u => u.User.Id == i);
                if (vm != null)
                {
                    if (!validates || vm.Validates)
                    {
                        var user = UserFactory.GetUser(talrolor, vm.User);
                        talrolor.Users.Add(user);
                    }
                }
                else
                {
                    talrolor.Users.Add(UserFactory.GetUnassignedUser(talrolor) as User);
                }
            }

            _messenger.Publish(new DevicesChangedMessage(this, device, validates));
            _logger.Info($"{this} updated context");
        }

        public void RefreshPartitions(IDevice device, bool validates = true)
        {
            // A partition change rebuilds the whole user table through UpdateContext.
            UpdateContext(device, validates);
        }
    }
}
