/*
 * Builds the ordered left-menu list for one panel model by creating every page's view model up
 * front through the MvvmCross container and wrapping each in a menu entry. The list has sixteen
 * entries: three headers, two separators and eleven pages. Grouping comes only from each entry's
 * position in the list.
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
    /// Left menu for the TALROLOR230ENWB panel: hardware pages, monitoring-center pages and
    /// communication-channel pages, each group after a node header and split from the next by a
    /// separator.
    /// </summary>
    public class Talrolor230NWBLeftMenuFactory : ILeftMenuFactory
	{
		/// <summary>
		/// Implements the ILeftMenuFactory member that reports which device type this menu is built
		/// for. It is a constant and reads no state.
		/// </summary>
		public DeviceType Type => DeviceType.TALROLOR230NWB;

	    /// <summary>
	    /// Returns a new list on every call. Because IoCConstruct creates fresh instances with
	    /// their constructor dependencies resolved, each call also builds new view models rather
	    /// than reusing earlier ones.
	    /// </summary>
	    public ICollection<MenuItemBaseModel> GetLeftMenuItems()
	    {
			// List order is the display order. Only the hardware pages and the events-modifiers
			// page set IsEnabled to true, while the other monitoring and channel pages leave it at
			// MenuItemModel's default. The channel header is the only node that also carries a
			// view model, an icon and an item type.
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

			return leftTreeItems;
		}
	}
}
