/*
 * Shows the TCP/IP monitoring page for a transmitter on the shared monitoring base, and handles
 * the TCP encryption key parameter of the memory map in the same way as the SMS page. Initialize
 * loads the key on each NewConfigurationMessage, and UpdateContext writes it into a device's
 * config. ViewAppearing builds a text that lists the transport channels the current device
 * supports. The page is shown only when the observed device has an Ethernet, Wi-Fi or cellular
 * monitoring channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.Monitoring;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.Plugin.Messenger;
using MemoryMap = Application.Core.Domain.MemoryMap;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class TransmitterTcpIpMonitoringViewModel :
        TransmitterMonitoringViewModelBase, IContextUpdater
    {
        private string _noChannelsInfo;
        private readonly IMemoryMapService _memoryMapService;

        public override string Title => Resource.TcpIpMonitoring;

        public string NoChannelsInfo
        {
            get => _noChannelsInfo;
            set => SetProperty(ref _noChannelsInfo, value);
        }

        /// <summary>
        /// An event counts as selected when either its Ethernet flag or its GPRS flag is set.
        /// </summary>
        protected override Func<TransmitterMonitoringEventModel, bool> IsEventSelected => e =>
            e.IsEthernet || e.IsGprs;

        protected override Action<SetMonitoringEventModel> SetEvent => e =>
        {
            if (!(e.MonitoringEventModel is TransmitterMonitoringEventModel monitoringEventModel)) return;
            // Both flags are always set together, so a single selection turns both transports on
            // or off.
            monitoringEventModel.IsEthernet = e.IsSelected;
            monitoringEventModel.IsGprs = e.IsSelected;
        };

        protected override MonitoringType Type => MonitoringType.TcpIp;

        public TransmitterTcpIpMonitoringViewModel(IMemoryMapService memoryMapService,
            IDataContext context) : base(context)
        {
            _memoryMapService = memoryMapService;
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
        }

        protected override void Initialize(NewConfigurationMessage message)
        {
            Initializing = true;
            base.Initialize(message);
            var config = _context.CurrentContext.Config;
            var encryptionKey = _memoryMapService.GetParam<MemoryMap.TransmitterTcpEncryptionKey>(config).Value;
            // If the stored key equals DefaultKey, the field is left empty and Factory is
            // selected. Any other stored key is shown with Custom selected.
            EncryptionKeyValue = encryptionKey == DefaultKey ? string.Empty : encryptionKey;
            EncryptionKey.SelectedItem = encryptionKey == DefaultKey ? Resource.Factory : Resource.Custom;
            Initializing = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            var support = _context.CurrentContext.Properties.Support;
            // Supported channels are collected in a fixed order: Ethernet, Wi-Fi, then cellular.
            // For example, a device that supports Ethernet and cellular puts those two enum
            // descriptions, joined by ", ", into the {1} placeholder of the resource text. A
            // device that supports none of them leaves {1} replaced by an empty string.
            var items = new List<ChannelType>();
            if (support.Ethernet) items.Add(ChannelType.Ethernet);
            if (support.Wifi) items.Add(ChannelType.Wifi);
            if (support.CellularNetwork) items.Add(ChannelType.CellularNetwork);

            var noConnectionChannels = items.Select(c => Functions.EnumDescriptionToString(c));

            NoChannelsInfo = Resource
                .NoConnectionChannelsUsingTcpIp
                .Replace("{1}", string.Join(", ", noConnectionChannels));

            IsVisible = _context.ObservableDevice.MonitoringChannels
                .Any(e => e.Type == ChannelType.Ethernet
                    || e.Type == ChannelType.CellularNetwork
                    || e.Type == ChannelType.Wifi);
        }

        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            // An empty field is written back as DefaultKey, which reverses the mapping done in
            // Initialize.
            var encryptionKey = EncryptionKeyValue == string.Empty ? DefaultKey : EncryptionKeyValue;
            _memoryMapService.SetParam<MemoryMap.TransmitterTcpEncryptionKey>(device.Config, encryptionKey);
            _logger.Info($"{this} updated context");
        }
    }
}
