/*
 * Contract for building a device type's left navigation menu: Type names the device and
 * GetLeftMenuItems returns its ordered entries.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using VALNOTEC.Config.Two.Core.Attributes;

namespace VALNOTEC.Config.Two.Core.Factories
{
	public interface ILeftMenuFactory
	{
		DeviceType Type { get; }

		ICollection<MenuItemBaseModel> GetLeftMenuItems();
	}
}
