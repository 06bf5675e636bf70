/*
 * Keeps an editable copy of a device's monitoring channels behind a checkable list whose order
 * sets channel priority. ViewAppearing clones the committed channels into a working collection and
 * sets each item's check state from it. Toggling an item adds or removes the channel for that
 * type, with a priority equal to the item's list position plus one. When the device supports
 * channel priorities, the list is sorted by those priorities, and later reorders renumber them.
 * Only SaveCommand copies the working channels back into the committed collection, publishes a
 * change message and closes.
 */
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Checkable;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.DataContext;
using System.Collections.Specialized;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class ConnectionChannelsBaseViewModel : BaseDialogViewModel, IContextUpdater
    {
        /// <summary>
        /// The four items are fixed instances. AddChannel, RemoveChannel, GetPriority and
        /// RefreshPriorities find a channel's row by comparing against these fields.
        /// </summary>
        private readonly CheckableListItemModel _isEthernet = new TouchCheckableListItemModel { Text = Resource.Ethernet };

        private readonly CheckableListItemModel _isWifi = new TouchCheckableListItemModel { Text = Resource.Wifi };

        private readonly CheckableListItemModel _isGprsUmtsLte = new TouchCheckableListItemModel { Text = Resource.CellularNetwork };

        private readonly CheckableListItemModel _isSms = new TouchCheckableListItemModel { Text = Resource.SmsMode };

        private GroupListItemModel _channelsGroup = new GroupListItemModel { Text = Resource.ChannelsByPriority };
        /// <summary>
        /// Working copy edited while the dialog is open. It is null until ViewAppearing runs, so
        /// item actions must not fire before then.
        /// </summary>
        protected ObservableCollection<IChannel> _selectedChannels;
        /// <summary>
        /// Committed collection. After a NewConfigurationMessage it is the device's
        /// MonitoringChannels collection itself, so SaveCommand edits that collection in place.
        /// </summary>
        protected ObservableCollection<IChannel> _selectedChannelsObservable;
        protected readonly IDataContext _context;
        protected readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Number of items InitializeGroups put in the list. RefreshPriorities compares against it
        /// to tell a complete list from one that is mid-change.
        /// </summary>
        protected int _channelsCount;

        public GroupListItemModel ChannelsGroup
        {
            get { return _channelsGroup; }
            set { SetProperty(ref _channelsGroup, value); }
        }

        public DeviceProperties DeviceProperties { get; set; }

        /// <summary>
        /// A derived class must set this before the view appears, because ViewAppearing and
        /// ClearUnusedChannelsFromMap enumerate it.
        /// </summary>
        protected IReadOnlyCollection<ChannelType> AllChannelTypes { get; set; }

        public ConnectionChannelsBaseViewModel(IDataContext context, IMemoryMapService memoryMapService)
        {
            _context = context;
            _memoryMapService = memoryMapService;

            _selectedChannelsObservable = new ObservableCollection<IChannel>();

            Title = Resource.ChannelsByPriority;

            InitializeGroups();
            AddActions();

            // The item list is built once, from the context as it is at construction. A new
            // configuration replaces only the properties and the channel collection.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));

            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
        }

        public async void SaveCommand()
        {
            // Clearing and re-adding keeps the committed collection's identity, so holders of that
            // collection see the change through its collection events.
            _selectedChannelsObservable.Clear();
            foreach (IChannel channel in _selectedChannels)
            {
                _selectedChannelsObservable.Add(channel);
            }

            _messenger.Publish(new ConnectionChannelsChangedMessage(this));

            await CloseCommand();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Built from clones, so the committed collection itself is untouched until
            // SaveCommand.
            _selectedChannels = new ObservableCollection<IChannel>();
            foreach (var channel in _selectedChannelsObservable)
            {
                _selectedChannels.Add((IChannel)channel.Clone());
            }

            foreach (var channelType in AllChannelTypes)
            {
                // AddChannel adds a channel only for types that have none yet, so cloned channels
                // keep their saved priorities. Types with no channel are removed and unchecked.
                var isChecked = _selectedChannels.Count(e => e.Type == channelType) > 0;

                ChangeChannelState(channelType, isChecked);
            }

            if (_context.CurrentContext.Properties.Support.ChannelPriorities)
            {
                SortChannels();
            }
        }

        public abstract void UpdateContext(IDevice device, bool validates = true);

        private void AddActions()
        {
            // Each toggle is routed through ChangeChannelState with the item's new check value.
            _isWifi.ChangeStateAction = () => ChangeChannelState(ChannelType.Wifi, _isWifi.Checked);

            _isEthernet.ChangeStateAction = () => ChangeChannelState(ChannelType.Ethernet, _isEthernet.Checked);

            _isSms.ChangeStateAction = () => ChangeChannelState(ChannelType.Sms, _isSms.Checked);

            _isGprsUmtsLte.ChangeStateAction = () => ChangeChannelState(ChannelType.CellularNetwork, _isGprsUmtsLte.Checked);
        }

        private void AddChannel(ChannelType type)
        {
            IChannel channel = null;

            int priority;

            switch (type)
            {
                // Ethernet and Wi-Fi exclude each other: checking one unchecks the other item,
                // though this method does not remove the other's channel.
                case ChannelType.Ethernet:
                    _isEthernet.Checked = true;
                    _isWifi.Checked = false;
                    // Priority is the item's list position plus one, so Ethernet first in the list
                    // gets priority 1. An item absent from the list gives IndexOf -1 and so
                    // priority 0.
                    priority = ChannelsGroup.Items.ToList().IndexOf(_isEthernet);
                    channel = new EthernetChannel
                    {
                        Priority = (byte)(priority + 1)
                    }; break;
                case ChannelType.Wifi:
                    _isWifi.Checked = true;
                    _isEthernet.Checked = false;
                    priority = ChannelsGroup.Items.ToList().IndexOf(_isWifi);
                    channel = new WifiChannel
                    {
                        Priority = (byte)(priority + 1)
                    }; break;
                case ChannelType.CellularNetwork:
                    _isGprsUmtsLte.Checked = true;
                    priority = ChannelsGroup.Items.ToList().IndexOf(_isGprsUmtsLte);
                    channel = new CellularNetworkChannel
                    {
                        Priority = (byte)(priority + 1)
                    }; break;
                case ChannelType.Sms:
                    _isSms.Checked = true;
                    priority = ChannelsGroup.Items.ToList().IndexOf(_isSms);
                    channel = new SmsModeChannel
                    {
                        Priority = (byte)(priority + 1)
                    }; break;
            }

            // At most one channel per type is kept. If one already exists, the new channel is
            // discarded and the existing one keeps its priority.
            if (_selectedChannels.Count(e => e.Type == type) == 0)
            {
                _selectedChannels.Add(channel);
            }
        }

        private void ChangeChannelState(ChannelType type, bool value)
        {
            if (value)
            {
                AddChannel(type);
            }
            else
            {
                RemoveChannel(type);
            }
        }

        public void ClearUnusedChannelsFromMap(IDevice device)
        {
            // Channel types absent from the saved channel collection count as unused.
            var unusedChannels = AllChannelTypes.Except(_selectedChannelsObservable.Select(e => e.Type));

            _messenger.Publish(new ClearChannelFromMapMessage(this, device, unusedChannels));
        }

        protected abstract ByteParam GetChannelParam(Application.Core.Domain.MemoryMap.Config config, ChannelType type);

        /// <summary>
        /// Sort key for SortChannels. An unchecked item, or one that is not among the four, gets
        /// int.MaxValue, so it sorts last. Example: Cellular 1, Ethernet 2 and SMS unchecked give
        /// the order Cellular, Ethernet, SMS.
        /// </summary>
        private int GetPriority(ListItemModel listItemModel)
        {
            int priority = int.MaxValue;
            if (listItemModel.Equals(_isEthernet))
            {
                priority = _selectedChannels.FirstOrDefault(e => e.Type == ChannelType.Ethernet)?.Priority ?? int.MaxValue;
            }
            else if (listItemModel.Equals(_isWifi))
            {
                priority = _selectedChannels.FirstOrDefault(e => e.Type == ChannelType.Wifi)?.Priority ?? int.MaxValue;
            }
            else if (listItemModel.Equals(_isGprsUmtsLte))
            {
                priority = _selectedChannels.FirstOrDefault(e => e.Type == ChannelType.CellularNetwork)?.Priority ?? int.MaxValue;
            }
            else if (listItemModel.Equals(_isSms))
            {
                priority = _selectedChannels.FirstOrDefault(e => e.Type == ChannelType.Sms)?.Priority ?? int.MaxValue;
            }

            return priority;
        }

        private void Initialize(NewConfigurationMessage message)
        {
            // The working copy is not touched here; it is rebuilt from the new collection on the
            // next ViewAppearing.
            DeviceProperties = _context.CurrentContext.Properties;

            _selectedChannelsObservable = _context.ObservableDevice.MonitoringChannels;
        }

        private void InitializeGroups()
        {
            // Items are added in a fixed order (Ethernet, Wi-Fi, cellular, SMS), each only if
            // supported. That order is the default priority order before any sort.
            var support = _context.CurrentContext.Properties.Support;

            ChannelsGroup.Items = new ObservableCollection<ListItemModel>();
            _channelsCount = 0;

            if (support.Ethernet)
            {
                _channelsCount++;
                ChannelsGroup.Items.Add(_isEthernet);
            }

            if (support.Wifi)
            {
                _channelsCount++;
                ChannelsGroup.Items.Add(_isWifi);
            }

            if (support.CellularNetwork)
            {
                _channelsCount++;
                ChannelsGroup.Items.Add(_isGprsUmtsLte);
            }

            if (support.SmsMode)
            {
                _channelsCount++;
                ChannelsGroup.Items.Add(_isSms);
            }
        }

        private void RefreshPriorities(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A count other than _channelsCount means the list is mid-change, such as an item
            // removed and not yet reinserted. Positions read then would be wrong, so renumbering
            // waits for the change that restores the count.
            if (ChannelsGroup.Items.Count != _channelsCount)
                return;

            // Positions, not stored values, define priority. Example: the list Cellular, Ethernet,
            // SMS with SMS unchecked sets Cellular to 1 and Ethernet to 2.
            foreach (var selectedChannel in _selectedChannels)
            {
                switch (selectedChannel.Type)
                {
                    case ChannelType.Ethernet:
                        var ethernetPriority = ChannelsGroup.Items.ToList().IndexOf(_isEthernet);
                        selectedChannel.Priority = (byte)(ethernetPriority + 1);
                        break;
                    case ChannelType.Wifi:
                        var wifiPriority = ChannelsGroup.Items.ToList().IndexOf(_isWifi);
                        selectedChannel.Priority = (byte)(wifiPriority + 1);
                        break;
                    case ChannelType.CellularNetwork:
                        var gprsPriority = ChannelsGroup.Items.ToList().IndexOf(_isGprsUmtsLte);
                        selectedChannel.Priority = (byte)(gprsPriority + 1);
                        break;
                    case ChannelType.Sms:
                        var smsPriority = ChannelsGroup.Items.ToList().IndexOf(_isSms);
                        selectedChannel.Priority = (byte)(smsPriority + 1);
                        break;
                }
            }
        }

        private void RemoveChannel(ChannelType type)
        {
            // SingleOrDefault throws if two channels share a type, which the one-per-type check in
            // AddChannel prevents.
            var removedChannel = _selectedChannels.SingleOrDefault(e => e.Type == type);
            if (removedChannel != null)
            {
                _selectedChannels.Remove(removedChannel);
            }

            // Unchecking here keeps the item in step when the removal comes from ViewAppearing
            // rather than from the user.
            switch (type)
            {
                case ChannelType.Ethernet:
                    _isEthernet.Checked = false;
                    break;
                case ChannelType.Wifi:
                    _isWifi.Checked = false;
                    break;
                case ChannelType.CellularNetwork:
                    _isGprsUmtsLte.Checked = false;
                    break;
                case ChannelType.Sms:
                    _isSms.Checked = false;
                    break;
            }
        }

        private void Search(SearchMessage message)
        {
            // Results are grouped under the dialog title. SearchAssistant.AddGroup fills the group
            // from ChannelsGroup for the search text, and the group is appended to the message for
            // the sender to read.
            var searchedElementsGroup = new SearchedElementsGroup
            {
                Header = Title
            };

            SearchAssistant.AddGroup(this, ChannelsGroup, searchedElementsGroup, message.SearchText);

            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        private void SortChannels()
        {
            // OrderBy is stable, so items with equal keys, such as several unchecked ones, keep
            // their InitializeGroups order.
            var sortedItems = new ObservableCollection<ListItemModel>(ChannelsGroup.Items.OrderBy(GetPriority));
            // The handler is attached to the new collection so that later reorders renumber
            // priorities.
            sortedItems.CollectionChanged += RefreshPriorities;
            ChannelsGroup.Items = sortedItems;

            // Called directly because assigning the collection raises no CollectionChanged. With
            // unchecked items sorted last, the checked channels end up numbered 1 to k.
            RefreshPriorities(this, null);
        }
    }
}
