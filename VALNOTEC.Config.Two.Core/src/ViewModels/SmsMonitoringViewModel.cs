/*
 * SMS monitoring page. A checkbox maps to each event's IsSms flag, and the page is shown only when
 * the device has an SMS monitoring channel. The SMS encryption key parameter is read from the
 * configuration when a NewConfigurationMessage arrives and is written back in UpdateContext.
 */
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Users;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmsMonitoringViewModel : MonitoringViewModelBase, IContextUpdater
    {
        public override string Title => Resource.SmsMonitoring;

        protected override System.Func<TalrolorMonitoringEventModel, bool> IsEventSelected => e => e.IsSms;

        protected override System.Action<SetMonitoringEventModel> SetEvent => e =>
        {
            if (!(e.MonitoringEventModel is TalrolorMonitoringEventModel monitoringEvent)) return;
            monitoringEvent.IsSms = e.IsSelected;
        };

        protected override MonitoringType Type => MonitoringType.Sms;

        private readonly IMemoryMapService _memoryMapService;


        public SmsMonitoringViewModel(IDataContext context,
            IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;
            // The base only declares Initialize; this subscription is what runs it for each new
            // configuration.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));

        }

        protected override void Initialize(NewConfigurationMessage message)
        {
            // Raised before the base rebuild and lowered at the end, so the SelectedItem
            // assignment below does not open the key dialog.
            Initializing = true;
            base.Initialize(message);
            var config = _context.CurrentContext.Config;
            var key = _memoryMapService.GetParam<TalrolorSmsEncryptionKey>(config).Value;
            // Example: a stored key equal to DefaultKey leaves EncryptionKeyValue empty and
            // selects Factory; any other value is kept as the custom key and selects Custom.
            EncryptionKeyValue = key == DefaultKey ? string.Empty : key;
            EncryptionKey.SelectedItem = key == DefaultKey ? Resource.Factory : Resource.Custom;
            Initializing = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Visibility depends only on the configured monitoring channels, not on the event
            // list.
            IsVisible = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.Sms);
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Empty is written as DefaultKey, so a Factory selection saves the same value that
            // loading maps back to Factory.
            var value = EncryptionKeyValue == string.Empty ? DefaultKey : EncryptionKeyValue;
            _memoryMapService.SetParam<TalrolorSmsEncryptionKey>(device.Config, value);
            _logger.Info($"{this} updated context");
        }


    }
}
