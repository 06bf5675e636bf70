/*
 * Edits one non-administrator user through three list items in the general options group: name,
 * access code and category. Each item's change-state action writes its value straight into the
 * bound UserObservable. The constructor builds the category combo box, fills the groups and wires
 * those actions, so Initialize must run before any edit reaches User. Initialize hides the name
 * and category items when the device does not support them, then loads the user's values and
 * refreshes partitions. Messenger subscriptions refresh partitions when they change and add this
 * user's code to validation checks.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class UserViewModel : UserBaseViewModel
    {
        private readonly ComboBoxListItemModel _category;

        public UserViewModel(IMemoryMapService memoryMapService, IDataContext context) : base(memoryMapService, context)
        {
            _category = new ComboBoxListItemModel
            {
                Text = Resource.Category,
                ComboBoxItems = new List<object>
                {
                    UserCategoryType.Installer,
                    UserCategoryType.Regular
                }
            };
            InitializeGroups();
            AddActions();

            _subscriptionTokens.Add(_messenger.Subscribe<PartitionsChangedMessage>(PartitionsChanged));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate));
        }

        /// <summary>
        /// Only the access code decides validity; name and category never make this user fail
        /// validation.
        /// </summary>
        public override bool Validates => _code.Validates;

        private void Validate(ValidateMessage message)
        {
            // An unnamed user is labelled by the default name shown as the hint, so the validation
            // entry reads "Users -> " followed by that default.
            var name = string.IsNullOrEmpty(_name.Value) ? _name.Hint : _name.Value;
            ValidatorAssistant.AddIfWrong(message, _code, $"{Resource.Users} -> {name}", this);
        }

        public void Initialize(UserObservable user)
        {
            DeviceProperties = _context.CurrentContext.Properties;
            User = user;
            Init();
            // Unsupported items are taken out of the group after Init, but their values are still
            // assigned below.
            if (!DeviceProperties.Support.UserName)
            {
                GeneralOptionsGroup.Items.Remove(_name);
            }

            if (!DeviceProperties.Support.UserCategory)
            {
                GeneralOptionsGroup.Items.Remove(_category);
            }

            _name.Value = user.Name;
            _name.Hint = user.GetDefaultName;
            _code.Value = user.Code;
            // SelectedItem stays null when the user's category is not one of the two combo
            // entries, for example Administrator.
            _category.SelectedItem = _category.ComboBoxItems.SingleOrDefault(e => (UserCategoryType) e == user.Category);
            RefreshPartitions();
        }

        private void AddActions()
        {
            _name.ChangeStateAction = () =>
            {
                User.Name = _name.Value;
            };
            _category.ChangeStateAction = () =>
            {
                // A selection that is not a UserCategoryType, including null, is stored as
                // Regular.
                User.Category = _category.SelectedItem is UserCategoryType category ? category : UserCategoryType.Regular;
            };
            _code.ChangeStateAction = () =>
            {
                User.Code = _code.Value;
            };
        }

        private void PartitionsChanged(PartitionsChangedMessage message)
        {
            RefreshPartitions();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name,
                _code,
                _category
            };
            PartitionsGroup.Items = new List<ListItemModel>();
        }

        public void Remove()
        {
            // The users list runs this callback only after it confirms the removal, so a cancelled
            // dialog leaves this view open.
            _messenger.Publish(new RemoveUserMessage(this, User, async () => { await CloseCommand(); }));
        }
    }
}
