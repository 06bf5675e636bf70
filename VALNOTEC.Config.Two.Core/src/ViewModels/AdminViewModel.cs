/*
 * Builds the edit screen for the administrator user. A general group holds name and code items
 * whose edits are copied back into the bound user, and a separate partitions group is also set up.
 * Initialize binds the user and hides the name item when the device lacks user-name support. It
 * then grants the admin arm and disarm on every partition and calls ViewAppearing. Messenger
 * subscriptions re-run RefreshPartitions when partitions change and hand the code item to the
 * validator on validation. RefreshPartitions turns the device's partition ids into a dense list of
 * flags indexed from the lowest id.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Partitions;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AdminViewModel : UserBaseViewModel
    {
        #region Properties

        /// <summary>
        /// Only the code item decides validity; the name item has no bearing on it.
        /// </summary>
        public override bool Validates => _code.Validates;

        #endregion

        #region Constructors

        public AdminViewModel(IMemoryMapService memoryMapService, IDataContext context) : base(memoryMapService, context)
        {
            InitializeGroups();
            AddActions();

            // Strong references make the messenger keep these handlers alive until the stored
            // tokens are disposed, rather than dropping them once nothing else references them.
            _subscriptionTokens.Add(_messenger.Subscribe<PartitionsChangedMessage>(PartitionsChanged, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
        }

        private void Validate(ValidateMessage message)
        {
            // The label built from resources tells the validator where the wrong code lives: the
            // users page, then the admin entry.
            ValidatorAssistant.AddIfWrong(message, _code, $"{Resource.Users} -> {Resource.Admin}", this);
        }

        public void Initialize(UserObservable user)
        {
            // DeviceProperties and User are assigned before Init and before the support check
            // below, which reads DeviceProperties.
            DeviceProperties = _context.CurrentContext.Properties;

            User = user;

            Init();

            if (!DeviceProperties.Support.UserName)
            {
                GeneralOptionsGroup.Items.Remove(_name);
            }

            _name.Value = user.Name;
            _name.Hint = Resource.Admin;

            _code.Value = user.Code;

            // default all partitions
            User.Partitions.Clear();
            User.PartitionInfo = new List<ListItemPartitionModel>();
            // Every partition index from 0 to the device's partition count minus one gets both
            // Disarm and Arm, so 4 partitions give keys 0 to 3, each holding Disarm|Arm. Clearing
            // first removes access left from an earlier binding.
            for (int p = _context.CurrentContext.Counts.Partitions, i = 0; i < p; i++)
            {
                User.Partitions.Add(i, (byte)(PartitionsAccess.Disarm | PartitionsAccess.Arm));
            }

            ViewAppearing();
        }

        #endregion

        #region Methods

        private void AddActions()
        {
            // The lambdas read User when they run, not when created, so edits made after
            // Initialize reach the user assigned there.
            _name.ChangeStateAction = () => { User.Name = _name.Value; };
            _code.ChangeStateAction = () => { User.Code = _code.Value; };
        }

        private void PartitionsChanged(PartitionsChangedMessage obj)
        {
            RefreshPartitions();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name,
                _code
            };

            PartitionsGroup.Items = new List<ListItemModel>();
        }

        #endregion

        protected override void RefreshPartitions()
        {
            var device = _context.CurrentContext as ITalrolorDevice;
            if (device != null)
            {
                // The values -1 and -2 mark "not yet set" for the first partition seen. With no
                // partitions they stay, and the array below gets length -2 - -1 + 1 = 0.
                int minId = -1, maxId = -2;

                foreach (var p in device.Partitions)
                {
                    if (minId == -1 || p.Id < minId)
                    {
                        minId = p.Id;
                    }

                    if (maxId == -2 || p.Id > maxId)
                    {
                        maxId = p.Id;
                    }
                }

                // Ids 2, 3 and 5 give minId 2 and maxId 5, a 4-slot array, and flags true, true,
                // false, true after the loop.
                var boolPartitions = new bool[maxId - minId + 1];

                foreach (var p in device.Partitions)
                {
                    boolPartitions[p.Id - minId] = true;
                }

                User.PartitionInfo = PartitionHelper.CreatePartitionInfo(boolPartitions.ToList());
            }
        }
    }
}
