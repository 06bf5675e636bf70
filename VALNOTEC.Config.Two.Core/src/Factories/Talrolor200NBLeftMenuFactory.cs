/*
 * Builds the left-hand navigation menu for one device type as a single flat list. MenuNodeModel
 * entries act as section headings, MenuItemModel entries are the pages under them, and
 * MenuSeparatorModel entries split the sections. Each page gets an icon name, a MenuItemType and a
 * view model created through the MvvmCross IoC container.
 */
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using MvvmCross;
using VALNOTEC.Config.Two.Core.ViewModels;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.Factories
{
    /// <summary>
    /// For device <see cref="DeviceType.TALROLOR200NB"/>
    /// </summary>
    public class Talrolor200NBLeftMenuFactory : ILeftMenuFactory
	{
		/// <summary>
		/// Returns the same constant on every call, tying this factory to one device type.
		/// </summary>
		public DeviceType Type => DeviceType.TALROLOR200NB;

		/// <summary>
		/// Each call builds a new list and creates every view model again through IoCConstruct. Two
		/// calls therefore give separate view model instances, not shared ones.
		/// </summary>
		public ICollection<MenuItemBaseModel> GetLeftMenuItems()
		{
			// List order is display order. It runs: the Hardware heading with six pages, all with
			// IsEnabled set to true; a separator; the Monitoring Center heading with two pages
			// that leave IsEnabled unset and an enabled events modifiers page; a separator; a
			// Connection Channels node that carries its own view model; then two pages that leave
			// IsEnabled unset.
			return new List<MenuItemBaseModel>
			{
				new MenuNodeModel
				{
					// A parameterless ToUpper uses the current culture, so heading casing follows
					// the localized resource string and the UI culture.
					Text = Resource.Hardware.ToUpper()
				},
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
				new MenuNodeModel
				{
					Text = Resource.MonitoringCenter.ToUpper()
				},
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
					Content = Mvx.IoCProvider.IoCConstruct< EventsModifiersViewModel>(),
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
		}
	}
}
