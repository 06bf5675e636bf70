/*
 * Builds the left navigation menu for an EPX400XC device. The list matches the EPX400 menu item
 * for item, with the same groups, icons, enabled flags and order. It differs only in the device
 * type it answers to. LeftMenuFactory selects this class by Type and calls GetLeftMenuItems, which
 * constructs new view models through the MvvmCross container each time.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.Factories
{
    /// <summary>
    /// This class is registered in LeftMenuFactory's static list. It shares no code with the EPX400
    /// factory, so a change to one menu must be made in each class separately.
    /// </summary>
    public class Epx400XCLeftMenuFactory : ILeftMenuFactory
    {
        /// <summary>
        /// This value must differ from every other factory's Type. LeftMenuFactory returns the
        /// first factory whose Type equals the device's, so a clash would hide the factory
        /// registered later.
        /// </summary>
        public DeviceType Type => DeviceType.EPX400XC;

        /// <summary>
        /// Returns a new List on every call, so a caller can add or remove entries without
        /// affecting later menus. IoCConstruct builds new instances, so a second call yields
        /// different view model objects.
        /// </summary>
        public ICollection<MenuItemBaseModel> GetLeftMenuItems()
        {
            // Headings are upper-cased with string.ToUpper, which uses the current culture, so
            // heading text depends on the culture at call time. Separators close the first two
            // groups, and none follows the last.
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
