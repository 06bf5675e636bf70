/*
 * Shows the SMS monitoring page for a transmitter on top of the shared monitoring base, and reads
 * and writes only the SMS encryption key parameter of the memory map. Initialize runs on each
 * NewConfigurationMessage and turns the stored key into the page's text field and its
 * Factory/Custom choice. UpdateContext maps the field back into a device's config. The page is
 * shown only when the observed device has an SMS monitoring channel.
 */
using System;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.Plugin.Messenger;
using MemoryMap = Application.Core.Domain.MemoryMap;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class TransmitterSmsMonitoringViewModel :
        TransmitterMonitoringViewModelBase, IContextUpdater
    {
        private readonly IMemoryMapService _memoryMapService;

        public override string Title => Resource.SmsMonitoring;

        protected override Func<TransmitterMonitoringEventModel, bool> IsEventSelected => e => e.IsSms;

        protected override Action<SetMonitoringEventModel> SetEvent => e =>
        {
            // Events that carry any other model type are ignored instead of failing the cast.
            if (!(e.MonitoringEventModel is TransmitterMonitoringEventModel monitoringEventModel)) return;
            monitoringEventModel.IsSms = e.IsSelected;
        };

        protected override MonitoringType Type => MonitoringType.Sms;

        public TransmitterSmsMonitoringViewModel(IDataContext context,
            IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;
            // With a strong reference, the messenger keeps this handler alive for as long as the
            // subscription lasts. The token is kept in the base's list.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
        }

        protected override void Initialize(NewConfigurationMessage message)
        {
            Initializing = true;
            base.Initialize(message);
            var config = _context.CurrentContext.Config;
            var encryptionKey = _memoryMapService.GetParam<MemoryMap.TransmitterSmsEncryptionKey>(config).Value;
            // If the stored key equals DefaultKey, the field is left empty and Factory is
            // selected. Any other key is shown as it is, with Custom selected.
            EncryptionKeyValue = encryptionKey == DefaultKey ? string.Empty : encryptionKey;
            EncryptionKey.SelectedItem = encryptionKey == DefaultKey ? Resource.Factory : Resource.Custom;
            Initializing = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            IsVisible = _context.ObservableDevice.MonitoringChannels
                .Any(e => e.Type == Application.Core.Domain.Monitoring.ChannelType.Sms);
        }

        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            // This reverses Initialize: an empty field is written back as DefaultKey, so a Custom
            // choice left blank also stores the factory key.
            var encryptionKey = EncryptionKeyValue == string.Empty ? DefaultKey : EncryptionKeyValue;
            _memoryMapService.SetParam<MemoryMap.TransmitterSmsEncryptionKey>(device.Config, encryptionKey);
            _logger.Info($"{this} updated context");
        }
    }
}
