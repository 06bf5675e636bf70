/*
 * Stores transmitter channel priorities for cellular network, Ethernet and SMS in a device's
 * memory map. GetChannelParam maps each channel type to its priority byte parameter, and
 * UpdateContext uses it to write priorities when the current context supports channel priorities.
 * Otherwise UpdateContext leaves clearing to the base class's ClearUnusedChannelsFromMap. It then
 * publishes a channel summary refresh and rebuilds the device's channel list from the monitoring
 * channels.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class ConnectionChannelsTransmitterViewModel : ConnectionChannelsBaseViewModel
    {
        #region

        public ConnectionChannelsTransmitterViewModel(IDataContext context, IMemoryMapService memoryMapService)
            : base(context, memoryMapService)
        {
            this.AllChannelTypes = new ReadOnlyCollection<ChannelType>(new ChannelType[] { ChannelType.CellularNetwork, ChannelType.Ethernet, ChannelType.Sms }.ToList());
            // The count comes from the list, so it is 3 here and follows any change to the
            // supported types.
            this._channelsCount = this.AllChannelTypes.Count;
        }

        protected override ByteParam GetChannelParam(global::Application.Core.Domain.MemoryMap.Config config, ChannelType type)
        {
            // A type outside these three cases returns null.
            ByteParam result = null;
            switch (type)
            {
                case ChannelType.Sms:
                    result = this._memoryMapService.GetParam<TransmitterSmsPriority>(config);
                    break;
                case ChannelType.Ethernet:
                    result = this._memoryMapService.GetParam<TransmitterEthernetPriority>(config);
                    break;
                case ChannelType.CellularNetwork:
                    result = this._memoryMapService.GetParam<TransmitterCellularNetworkPriority>(config);
                    break;
            }
            return result;
        }

        public override void UpdateContext(IDevice device, bool validates = true)
        {
            var config = device.Config;

            if (this._context.CurrentContext.Properties.Support.ChannelPriorities)
            {
                if (this._selectedChannels != null)
                {
                    foreach (var channel in this._selectedChannels)
                    {
                        var channelParam = this.GetChannelParam(config, channel.Type);
                        // The priority is cast to a byte, so a priority of 2 is stored as 2.
                        channelParam.Value = (byte)channel.Priority;

                        this._memoryMapService.SetParam(config, channelParam);
                    }
                }

                // Every supported type that is missing from a non-null selection is written as 0.
                // Selecting only SMS at priority 1 gives SMS=1, Ethernet=0 and cellular network=0.
                // A null selection writes nothing.
                foreach (var channelType in this.AllChannelTypes)
                {
                    if (this._selectedChannels != null && this._selectedChannels.Count(e => e.Type == channelType) == 0)
                    {
                        var channelParam = this.GetChannelParam(config, channelType);
                        channelParam.Value = 0;
                        this._memoryMapService.SetParam(config, channelParam);
                    }
                }
            }
            else
            {
                this.ClearUnusedChannelsFromMap(device);
            }

            this._messenger.Publish(new RefreshSummaryMessage(this, refreshAll: false) { RefreshChannels = true });
            // A new collection replaces the old list instead of adding to it. Each channel is
            // cloned so the device does not share instances with the monitoring channels.
            device.ChannelTypes = new ObservableCollection<IChannel>();

            foreach (var channel in this._context.ObservableDevice.MonitoringChannels)
            {
                device.ChannelTypes.Add((IChannel)channel.Clone());
            }

            this._logger.Info($"{this.ToString()} updated context");
        }

        #endregion
    }
}
