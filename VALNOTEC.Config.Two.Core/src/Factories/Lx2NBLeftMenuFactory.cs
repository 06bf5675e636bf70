/*
 * Builds the left navigation menu for LX2NB devices as one flat list of headers, separators and
 * pages in display order. Every call makes a new list and constructs a new view model for each
 * page through the MvvmCross container. The layout matches the LX20B menu except that it has no
 * Rs232ViewModel page. Its hardware section therefore goes straight from SMS settings to the phone
 * line.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.Factories
{
	public class Lx2NBLeftMenuFactory : ILeftMenuFactory
	{
		/// <summary>
		/// Identifies the device type whose menu this factory builds.
		/// </summary>
		public DeviceType Type => DeviceType.LX2NB;

		public ICollection<MenuItemBaseModel> GetLeftMenuItems()
		{
			// The section headers carry only upper-cased text, except the connection channels
			// node, which also holds a page, an icon and a menu type. That makes it both a header
			// and a navigable entry. The hardware pages and advanced monitoring set IsEnabled to
			// true, while the TCP/IP and SMS monitoring items and the channel entries keep the
			// default. Separators mark where one section ends and the next begins.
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
