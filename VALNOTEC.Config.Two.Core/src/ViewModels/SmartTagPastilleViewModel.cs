using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain;
using Application.Core.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Application.Core.Domain.Users;
using Application.Core.DataContext;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    ///     Represents a view model for smart tag.
    /// </summary>
    public class SmartTagPastilleViewModel : BaseViewModel, IOrderedViewModel<uint>, IGroupedModel, IInitializableViewModel<SmartTagObservable>, ISearchViewModel, IContextUpdater
    {
        /// <summary>
        ///     Holds value of <see cref="GeneralOptionsGroup"/> property.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup;
        /// <summary>
        ///     Holds value of <see cref="SmartTag"/> property.
        /// </summary>
        private SmartTagObservable _smartTag;
        /// <summary>
        ///     Holds value of <see cref="_user"/> property.
        /// </summary>
        private readonly ComboBoxListItemModel _user;

        /// <summary>
        ///     List of buttons.
        /// </summary>
        private ComboBoxListItemModel[] _buttons;

        private readonly IDataContext _context;
        private readonly IUser _unassignedUserObservable;

        /// <summary>s
        ///     General options list group which holds <see cref="GeneralOptionsGroup"/>.
        /// </summary>
        public GroupListItemModel GeneralOptionsGroup
        {
            get
            {
                return _generalOptionsGroup;
            }
            set
            {
                SetProperty(ref _generalOptionsGroup, value);
            }
        }

        /// <summary>
        ///     Represents smart tag device instance.
        /// </summary>
        public SmartTagObservable SmartTag
        {
            get
            {
                return _smartTag;
            }
            set
            {
                SetProperty(ref _smartTag, value);
            }
        }

        /// <summary>
        ///     Provides the smart tag's title => it's user's display name.
        /// </summary>
        public override string Title
        {
            get
            {
                return ((UserObservable)SmartTag.User)?.DisplayName;
            }
        }

        /// <summary>
        ///     Provides a key for ordering the smart tag view model.
        /// </summary>
        public uint OrderKey => SmartTag.Id;

        /// <summary>
        ///     Holds model group this view model belongs within.
        /// </summary>
        public ModelGroup Group { get; set; }

        /// <summary>
        /// this action is called when view models need to be ordered again.
        /// </summary>
        public event Action Reorder;

        /// <summary>
        /// Presents search results for the current model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        /// <param name="searchedElementGroup"></param>
        /// <summary>
        /// Builds the user selection once; ViewAppearing fills it with the device's users.
        /// </summary>
        public SmartTagPastilleViewModel(IDataContext context)
        {
            _context = context;
            _unassignedUserObservable = UserFactory.GetUnassignedUser();
            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _user = new ComboBoxListItemModel { Text = Resource.User };
            Group = new ModelGroup { GroupId = (long)GroupType.SmartTag, GroupTitle = Functions.EnumDescriptionToString(GroupType.SmartTag) };

            InitializeGroups();
            AddActions();
        }

        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            string facetInterfaceString = ((UserObservable)SmartTag.User).DisplayName;
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, $"{Resource.SmartTagMarker} ({facetInterfaceString})", this);

            SearchAssistant.AddSearchElement(sender, Resource.Details, $"{Resource.SerialNumber}: {SmartTag.WirelessDevice.SerialNumberReadable}", searchedElementGroup, message.SearchText, $"{Resource.SmartTagMarker} ({facetInterfaceString})", this);
        }

        /// <summary>
        ///     Initializes UI items.
        /// </summary>
        /// <param name="smartTag"></param>
        public void Initialize(SmartTagObservable smartTag)
        {
            SmartTag = smartTag;
            // Initialize relies on ViewAppearing to fill the user list; the groups and actions are
            // not set up here.
            ViewAppearing();
        }

        public override void ViewAppearing()
        {
            // The stored user is matched against the device's current users; a user no longer
            // present shows as unassigned.
            var selectedUser = _context.ObservableDevice.Users.SingleOrDefault(e => object.Equals(e, SmartTag.User));
            var list = new List<object> { _unassignedUserObservable };
            var sourceObservable = list.Concat(_context.ObservableDevice.Users);

            _user.ComboBoxItems = sourceObservable.ToList();

            // Picks the instance from the freshly built item list so the combo box selection
            // matches one of its items.
            _user.SelectedItem = selectedUser != null ? ((IList<object>)_user.ComboBoxItems).SingleOrDefault(e => object.Equals(e, selectedUser)) :
                _unassignedUserObservable;
        }

        public void UpdateUserInfo()
        {
            // Update smart tag user selection
            var user = _context.ObservableDevice.Users.SingleOrDefault(e => object.Equals(e, SmartTag.User));
            _user.SelectedItem = user ?? _unassignedUserObservable;
        }

        /// <summary>
        ///     Adds UI action functionality.
        /// </summary>
        private void AddActions()
        {
            _user.ChangeStateAction = () =>
            {
                SmartTag.User = _user.SelectedItemObservable as UserObservable ?? UserFactory.GetUnassignedUser();
                // The tag's resync value follows the user Id and is truncated to ushort; an
                // unassigned user writes the unassigned Id.
                SmartTag.WirelessDevice.KeeloqCounter.Resync = (ushort)SmartTag.User.Id;
            };
        }

        /// <summary>
        ///     Initializes UI items groups.
        /// </summary>
        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _user
            };
        }

        /// <summary>
        ///     Removes the current smart tag.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () => await CloseCommand()));
        }

        /// <summary>
        /// Updates context
        /// </summary>
        /// <param name="device"></param>
        /// <param name="validates"></param>
        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            var dev = device as Application.Core.Domain.Device.TalrolorDevice.ITalrolorDevice;
            if (dev == null)
            {
                return;
            }

            // Sections are rebuilt on every update so stale values are dropped before the new ones
            // are added.
            SmartTag.SnapLSections.Clear();

            SmartTag.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.SerialNumber,
                Functions.WirelessDeviceSerialNumberToString(SmartTag.WirelessDevice.SerialNumber, true)));

            // The configuration number section is written only when a user is assigned; otherwise
            // the section is left out.
            if (SmartTag.User.Id != UserFactory.UnassignedUserId)
            {
                SmartTag.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.UserNumber,
                    SmartTag.User.Id));
            }

            var tag = SmartTagFactory.GetSmartTag(SmartTag);
            // The domain tag shares this section list rather than a copy.
            tag.SnapLSections = SmartTag.SnapLSections;

            // Each call adds another tag to the device, so this should run once per device build.
            dev.SmartTags.Add(tag);
        }
    }
}
