/*
 * Builds the left navigation menu for an EPX400 device as one flat, ordered list. The list has
 * three groups, for hardware, the monitoring centre and connection channels. Each group is a
 * heading node followed by its items, and a separator closes each group except the last.
 * LeftMenuFactory picks this class by matching Type against the device's type, then calls
 * GetLeftMenuItems. Every call resolves new view models through the MvvmCross container.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.Factories
{
    public class Epx400LeftMenuFactory : ILeftMenuFactory
    {
        /// <summary>
        /// LeftMenuFactory compares this key with IDevice.Type. It must be unique among the
        /// registered factories, because LeftMenuFactory takes the first match.
        /// </summary>
        public DeviceType Type => DeviceType.EPX400;

        /// <summary>
        /// Each call builds a new list and new view models through IoCConstruct, so callers never
        /// get the same instances twice. Each view model's constructor dependencies are resolved
        /// from the container at the moment of the call.
        /// </summary>
        public ICollection<MenuItemBaseModel> GetLeftMenuItems()
        {
            // List order is display order. The hardware items and the advanced-monitoring item set
            // IsEnabled to true. The TCP/IP and SMS monitoring items and the connection-channel
            // items leave it unset, so they take the model's default. Unlike the other two
            // headings, the connection-channels heading also carries a view model and a menu type.
            return new List<MenuItemBaseModel>
            {
                //HARDWARE
                new MenuNodeModel {Text = Resource.Hardware.ToUpper()},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<SummaryTransmitterViewModel>(), Type = MenuItemType.Summary, IconName = "ClipboardTextOutline", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<TransmitterSettingsViewModel>(), Type = MenuItemType.TransmitterSettings, IconName = "Settings", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<PartitionsTransmitterViewModel>(), Type = MenuItemType.Partitions, IconName = "HomeGroup", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<InputsOutputsTransmitterViewModel>(), Type = MenuItemType.InputsOutputs, IconName = "RouterWireless", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<SmsSettingsTransmitterViewModel>(), Type = MenuItemType.SmsSettings, IconName = "MessageSettingsVariant", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<Rs232ViewModel>(), Type = MenuItemType.Rs232, IconName = "Rs232", IsEnabled = true},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<PhoneLineViewModel>(), Type = MenuItemType.PhoneLine, IconName = "PhoneClassic", IsEnabled = true},
                new MenuSeparatorModel(),
                //MONITORING CENTER
                new MenuNodeModel {Text = Resource.MonitoringCenter.ToUpper()},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<TransmitterTcpIpMonitoringViewModel>(), Type = MenuItemType.TcpIpMonitoring, IconName = "CalendarText"},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<TransmitterSmsMonitoringViewModel>(), Type = MenuItemType.SmsMonitoring, IconName = "CalendarText"},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<MonitoringAdvancedViewModel>(), Type = MenuItemType.MonitoringAdvanced, IconName = "TooltipEdit", IsEnabled = true},
                new MenuSeparatorModel(),
                //CONNECTION CHANNELS
                new MenuNodeModel {Text = Resource.ConnectionChannels.ToUpper(), Content = Mvx.IoCProvider.IoCConstruct<ConnectionChannelsTransmitterViewModel>(), Type = MenuItemType.ConnectionChannels, IconName = "PencilCircleOutline"},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<EthernetTransmitterViewModel>(), Type = MenuItemType.Ethernet, IconName = "EthernetCable"},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<CellularNetworkTransmitterViewModel>(), Type = MenuItemType.CellularNetwork, IconName = "RadioTower"},
                new MenuItemModel {Content = Mvx.IoCProvider.IoCConstruct<SmsModeTransmitterViewModel>(), Type = MenuItemType.SmsMode, IconName = "MessageTextOutline"}
            };
        }
    }
}
