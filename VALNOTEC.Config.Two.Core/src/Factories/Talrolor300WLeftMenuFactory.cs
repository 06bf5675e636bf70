/*
 * Builds the ordered left-menu list for this panel model, constructing every page's view model
 * eagerly through the MvvmCross container and wrapping each in a menu entry. The list has nineteen
 * entries: three headers, two separators and fourteen pages. An entry's group depends only on
 * where it sits between a header and the next separator.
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
    /// Left menu for the TALROLOR300W panel. Same layout as the TALROLOR230ENWB menu, plus a smart-home page
    /// among the hardware pages and Ethernet and Wi-Fi pages among the communication channels.
    /// </summary>
    public class Talrolor300WLeftMenuFactory : ILeftMenuFactory
	{
		/// <summary>
		/// Constant device type reported through ILeftMenuFactory. The method below does not read
		/// it.
		/// </summary>
		public DeviceType Type => DeviceType.TALROLOR300W;

	    /// <summary>
	    /// Each call allocates a new list and new view models via IoCConstruct, so repeated calls
	    /// never share page instances. Any cost in view-model constructors is paid for all fourteen
	    /// pages at once.
	    /// </summary>
	    public ICollection<MenuItemBaseModel> GetLeftMenuItems()
	    {
			// The smart-home entry sits last among the hardware pages, just before the first
			// separator, and is enabled like the rest of that group. Ethernet and Wi-Fi come
			// directly after the channel header and ahead of cellular and SMS mode. Like those two
			// pages, they leave IsEnabled unset, so they take MenuItemModel's default. The TCP/IP
			// and SMS monitoring pages share one icon name.
			var leftTreeItems = new List<MenuItemBaseModel>
			{
				new MenuNodeModel {Text = Resource.Hardware.ToUpper()},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SummaryViewModel>(),
					IconName = "ClipboardTextOutline",
					IsEnabled = true,
					Type = MenuItemType.Summary
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<ControlPanelSettingsViewModel>(),
					IconName = "Settings",
					IsEnabled = true,
					Type = MenuItemType.ControlPanelSettings
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<PartitionsViewModel>(),
					IconName = "HomeGroup",
					IsEnabled = true,
					Type = MenuItemType.Partitions
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<ZonesAndDevicesViewModel>(),
					IconName = "RouterWireless",
					IsEnabled = true,
					Type = MenuItemType.ZonesAndDevices
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<UsersViewModel>(),
					IconName = "AccountMultiple",
					IsEnabled = true,
					Type = MenuItemType.Users
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmsSettingsViewModel>(),
					IconName = "MessageSettingsVariant",
					IsEnabled = true,
					Type = MenuItemType.SmsSettings
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmartHomeViewModel>(),
					IconName = "HomeAutomation",
					IsEnabled = true,
					Type = MenuItemType.SmartDevices
				},
				new MenuSeparatorModel(),
				new MenuNodeModel {Text = Resource.MonitoringCenter.ToUpper()},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<TcpIpMonitoringViewModel>(),
					IconName = "CalendarText",
					Type = MenuItemType.TcpIpMonitoring
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmsMonitoringViewModel>(),
					IconName = "CalendarText",
					Type = MenuItemType.SmsMonitoring
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<EventsModifiersViewModel>(),
					IconName = "TooltipEdit",
					IsEnabled = true,
					Type = MenuItemType.EventsModifiers
				},
				new MenuSeparatorModel(),
				new MenuNodeModel
				{
					Text = Resource.ConnectionChannels.ToUpper(),
					Content = Mvx.IoCProvider.IoCConstruct<ConnectionChannelsViewModel>(),
					IconName = "PencilCircleOutline",
					Type = MenuItemType.ConnectionChannels
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<EthernetViewModel>(),
					IconName = "EthernetCable",
					Type = MenuItemType.Ethernet
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<WifiViewModel>(),
					IconName = "Wifi",
					Type = MenuItemType.WiFi
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<CellularNetworkViewModel>(),
					IconName = "RadioTower",
					Type = MenuItemType.CellularNetwork
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmsModeViewModel>(),
					IconName = "MessageTextOutline",
					Type = MenuItemType.SmsMode
				}
			};

			// The list is returned as ICollection, so callers can still add or remove entries.
			return leftTreeItems;
		}
	}
}
