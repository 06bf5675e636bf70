/*
 * Builds the left navigation menu for LX20B devices as one flat list in which section headers,
 * separators and pages appear in display order. Each call creates a new list, and IoCConstruct
 * asks the MvvmCross container for a new view model for every page, so two calls give two separate
 * sets of view models. The list has three sections: hardware pages, monitoring center pages, and
 * connection channels. In the last section the header node itself carries a page.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.Factories
{
	public class Lx20BLeftMenuFactory : ILeftMenuFactory
	{
		/// <summary>
		/// Identifies the device type whose menu this factory builds.
		/// </summary>
		public DeviceType Type => DeviceType.LX20B;

		public ICollection<MenuItemBaseModel> GetLeftMenuItems()
		{
			// The hardware pages and the advanced monitoring page set IsEnabled to true. The
			// TCP/IP and SMS monitoring items and the connection channel entries leave it at its
			// default. Unlike the LX2NB menu, this list has a Rs232ViewModel page between SMS
			// settings and the phone line. Headers take upper-cased resource strings, so their
			// text follows the current resource culture.
			return new List<MenuItemBaseModel>
			{
				new MenuNodeModel {Text = Resource.Hardware.ToUpper()},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SummaryTransmitterViewModel>(),
					IconName = "ClipboardTextOutline",
					IsEnabled = true,
					Type = MenuItemType.Summary
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<TransmitterSettingsViewModel>(),
					IconName = "Settings",
					IsEnabled = true,
					Type = MenuItemType.TransmitterSettings
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<PartitionsTransmitterViewModel>(),
					IconName = "HomeGroup",
					IsEnabled = true,
					Type = MenuItemType.Partitions
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<InputsOutputsTransmitterViewModel>(),
					IconName = "RouterWireless",
					IsEnabled = true,
					Type = MenuItemType.InputsOutputs
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmsSettingsTransmitterViewModel>(),
					IconName = "MessageSettingsVariant",
					IsEnabled = true,
					Type = MenuItemType.SmsSettings
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<Rs232ViewModel>(),
					IconName = "Rs232",
					IsEnabled = true,
					Type = MenuItemType.Rs232
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<PhoneLineViewModel>(),
					IconName = "PhoneClassic",
					IsEnabled = true,
					Type = MenuItemType.PhoneLine
				},
				new MenuSeparatorModel(),
				new MenuNodeModel {Text = Resource.MonitoringCenter.ToUpper()},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<TransmitterTcpIpMonitoringViewModel>(),
					IconName = "CalendarText",
					Type = MenuItemType.TcpIpMonitoring
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<TransmitterSmsMonitoringViewModel>(),
					IconName = "CalendarText",
					Type = MenuItemType.SmsMonitoring
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<MonitoringAdvancedViewModel>(),
					IconName = "TooltipEdit",
					IsEnabled = true,
					Type = MenuItemType.MonitoringAdvanced
				},
				new MenuSeparatorModel(),
				new MenuNodeModel
				{
					Text = Resource.ConnectionChannels.ToUpper(),
					Content = Mvx.IoCProvider.IoCConstruct<ConnectionChannelsTransmitterViewModel>(),
					IconName = "PencilCircleOutline",
					Type = MenuItemType.ConnectionChannels
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<CellularNetworkTransmitterViewModel>(),
					IconName = "RadioTower",
					Type = MenuItemType.CellularNetwork
				},
				new MenuItemModel
				{
					Content = Mvx.IoCProvider.IoCConstruct<SmsModeTransmitterViewModel>(),
					IconName = "MessageTextOutline",
					Type = MenuItemType.SmsMode
				}
			};
		}
	}
}
