/*
 * TCP/IP monitoring page. One checkbox covers the Ethernet, Wi-Fi and GPRS flags of an event
 * together. The page is shown when any Ethernet, cellular or Wi-Fi monitoring channel exists, and
 * it builds a hint that lists the TCP/IP channel types the device supports. The TCP encryption key
 * parameter is loaded on NewConfigurationMessage and saved in UpdateContext, with the same mapping
 * between the factory key and an empty value as the SMS page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Users;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class TcpIpMonitoringViewModel : MonitoringViewModelBase, IContextUpdater
    {
        public override string Title => Resource.TcpIpMonitoring;

        private string _noChannelsInfo;
        public string NoChannelsInfo
        {
            get => _noChannelsInfo;
            set => SetProperty(ref _noChannelsInfo, value);
        }

        /// <summary>
        /// An event counts as selected when any one of the three flags is set; for example, only
        /// IsWifi true already shows the checkbox checked.
        /// </summary>
        protected override System.Func<TalrolorMonitoringEventModel, bool> IsEventSelected => e => e.IsEthernet || e.IsWifi || e.IsGprs;

        protected override System.Action<SetMonitoringEventModel> SetEvent => e =>
        {
            if (!(e.MonitoringEventModel is TalrolorMonitoringEventModel monitoringEvent)) return;
            // All three flags receive the same value, so in the example above, an event left
            // checked ends up with Ethernet, GPRS and Wi-Fi all true after synchronizing.
            monitoringEvent.IsEthernet = e.IsSelected;
            monitoringEvent.IsGprs = e.IsSelected;
            monitoringEvent.IsWifi = e.IsSelected;
        };

        protected override MonitoringType Type => MonitoringType.TcpIp;

        private readonly IMemoryMapService _memoryMapService;


        public TcpIpMonitoringViewModel(IDataContext context,
            IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));

        }


        protected override void Initialize(NewConfigurationMessage message)
        {
            // Prevents the SelectedItem assignment below from opening the key dialog while the
            // page is rebuilt.
            Initializing = true;
            base.Initialize(message);
            var config = _context.CurrentContext.Config;
            var key = _memoryMapService.GetParam<TalrolorTcpEncryptionKey>(config).Value;
            // A key equal to DefaultKey becomes empty with Factory selected; any other key is kept
            // and selects Custom.
            EncryptionKeyValue = key == DefaultKey ? string.Empty : key;
            EncryptionKey.SelectedItem = key == DefaultKey ? Resource.Factory : Resource.Custom;
            Initializing = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Channel names are collected in a fixed order, Ethernet, Wi-Fi, then cellular, from
            // the support flags. Example: Ethernet and cellular supported insert their two
            // descriptions, joined by a comma, in place of {1}; with no support flags, an empty
            // string is inserted.
            var support = _context.CurrentContext.Properties.Support;
            List<ChannelType> channels = new List<ChannelType>();
            if (support.Ethernet)
                channels.Add(ChannelType.Ethernet);
            if (support.Wifi)
                channels.Add(ChannelType.Wifi);
            if (support.CellularNetwork)
                channels.Add(ChannelType.CellularNetwork);
            var channelsString = channels.Select(c => Functions.EnumDescriptionToString(c));
            // Only the {1} placeholder is replaced; any other placeholder in the resource stays as
            // written.
            NoChannelsInfo = Resource.NoConnectionChannelsUsingTcpIp.Replace("{1}", string.Join(", ", channelsString));
            // Visibility comes from the configured monitoring channels, while the hint above comes
            // from the device's support flags; the two can differ.
            IsVisible = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.Ethernet || e.Type == ChannelType.CellularNetwork || e.Type == ChannelType.Wifi);
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Empty is saved as DefaultKey, the same value that loading maps back to Factory.
            var value = EncryptionKeyValue == string.Empty ? DefaultKey : EncryptionKeyValue;
            _memoryMapService.SetParam<TalrolorTcpEncryptionKey>(device.Config, value);
            _logger.Info($"{this} updated context");
        }


    }
}
