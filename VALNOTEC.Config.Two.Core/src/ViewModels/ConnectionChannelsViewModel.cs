/*
 * Writes the user's channel priority choices into a device's memory-map configuration. It covers
 * SMS, cellular, Wi-Fi and Ethernet, each with its own priority parameter. When the current
 * context supports channel priorities, selected channels get their chosen priority and unselected
 * ones get zero. Otherwise the base class clears unused channels. After that it publishes a
 * summary refresh and rebuilds the device's channel list from the monitoring channels.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using MvvmCross.Plugin.Messenger;
using MemoryMap = Application.Core.Domain.MemoryMap;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class ConnectionChannelsViewModel : ConnectionChannelsBaseViewModel
    {
        public ConnectionChannelsViewModel(IDataContext context, IMemoryMapService memoryMapService)
            : base(context, memoryMapService)
        {

            // These four types set both the zero-fill loop in UpdateContext and _channelsCount,
            // which is 4 here.
            AllChannelTypes = new ReadOnlyCollection<ChannelType>(new[] { ChannelType.Sms, ChannelType.CellularNetwork, ChannelType.Wifi, ChannelType.Ethernet }.ToList());
            _channelsCount = AllChannelTypes.Count;
        }

        /// <summary>
        /// Each case reads the type's own priority parameter from the config; a type outside these
        /// four cases returns null.
        /// </summary>
        protected override ByteParam GetChannelParam(MemoryMap.Config config, ChannelType type)
        {
            ByteParam returnValue = null;
            switch (type)
            {
                case ChannelType.Sms:
                    returnValue = _memoryMapService.GetParam<TalrolorSmsPriority>(config);
                    break;
                case ChannelType.Ethernet:
                    returnValue = _memoryMapService.GetParam<TalrolorEthernetPriority>(config);
                    break;
                case ChannelType.CellularNetwork:
                    returnValue = _memoryMapService.GetParam<TalrolorCellularNetworkPriority>(config);
                    break;
                case ChannelType.Wifi:
                    returnValue = _memoryMapService.GetParam<TalrolorWifiPriority>(config);
                    break;
            }
            return returnValue;
        }

        public override void UpdateContext(IDevice device, bool validates = true)
        {
            var config = device.Config;

            // Per-channel priority bytes are written only when the context reports priority
            // support.
            if (_context.CurrentContext.Properties.Support.ChannelPriorities)
            {
                if (_selectedChannels != null)
                {
                    foreach (var ch in _selectedChannels)
                    {
                        var cp = GetChannelParam(config, ch.Type);
                        cp.Value = ch.Priority;
                        _memoryMapService.SetParam(config, cp);
                    }
                }

                // Types missing from the selection are written as 0; for example, selecting Sms
                // and Wifi zeroes CellularNetwork and Ethernet. The loop does nothing when
                // _selectedChannels is null.
                foreach (var chen in AllChannelTypes)
                {
                    if (_selectedChannels != null && _selectedChannels.Count(e => e.Type == chen) <= 0)
                    {
                        var cp = GetChannelParam(config, chen);
                        cp.Value = 0;// User not selected Channel representation further client will read it with 0 mask.
                        _memoryMapService.SetParam(config, cp);
                    }
                }
            }
            else
            {
                ClearUnusedChannelsFromMap(device);
            }

            // This is published after the memory map is written, so the refreshed summary sees the
            // new channel values.
            _messenger.Publish(new RefreshSummaryMessage(this, false) { RefreshChannels = true });

            // The list is replaced, not merged, and each monitoring channel is added as its
            // ICloneable.Clone result.
            device.ChannelTypes = new ObservableCollection<IChannel>();
            foreach (var ch in _context.ObservableDevice.MonitoringChannels)
            {
                device.ChannelTypes.Add((IChannel)((ICloneable)ch).Clone());
            }

            _logger.Info($"{this} updated context");
        }
    }
}
