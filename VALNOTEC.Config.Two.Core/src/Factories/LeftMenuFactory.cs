/*
 * Maps a device to its left menu. It searches a fixed list of per-model factories for one whose
 * Type equals the device's type.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Models.MenuModels;

namespace VALNOTEC.Config.Two.Core.Factories
{
    public static class LeftMenuFactory
    {
        /// <summary>
        /// The list is built once, when the class is first used. A new device model needs its
        /// factory added here.
        /// </summary>
        private static readonly ICollection<ILeftMenuFactory> AllFactories = new List<ILeftMenuFactory>
        {
            new Lx2NBLeftMenuFactory(),
            new Lx20BLeftMenuFactory(),
            new Epx400LeftMenuFactory(),
            new Epx400XCLeftMenuFactory(),
            new Talrolor200NBLeftMenuFactory(),
            new Talrolor230NWBLeftMenuFactory(),
            new Talrolor300WLeftMenuFactory()
        };

        public static ICollection<MenuItemBaseModel> GetLeftMenuItems(this IDevice device)
        {
            foreach (var factory in AllFactories)
            {
                // The first match in registration order wins.
                if (factory.Type == device.Type)
                {
                    return factory.GetLeftMenuItems();
                }
            }

            // An unrecognised device type gets a new empty menu rather than null.
            return new List<MenuItemBaseModel>();
        }
    }
}
