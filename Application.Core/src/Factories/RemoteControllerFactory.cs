/*
 * Creates remote-controller records: a bare one from an index, one wrapped around a wireless
 * device with an unassigned user and device-dependent button defaults, or a copy of an existing
 * controller. Copies clone the user, device and sections and build a new button array.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Utils;
using System.Linq;

namespace Application.Core.Factories
{
    public static class RemoteControllerFactory
    {
        public static byte NotAssigned = byte.MaxValue;

        /// <summary>
        /// Sets only the id; user, device and button functions keep the type's defaults.
        /// </summary>
        public static RemoteController GetRemoteController(uint index)
        {
            return new RemoteController {
                Id = index
            };
        }

        /// <summary>
        /// ButtonFunctions starts as an empty array, so a device that is not the
        /// RemoteControllers.RemoteController type ends with no button functions, while one that is
        /// gets the defaults it reports for deviceType.
        /// </summary>
        public static RemoteController GetRemoteController(WirelessDevice wirelessDevice, DeviceType deviceType)
        {
            RemoteController remoteController = new RemoteController {
                Id = wirelessDevice.Number,
                User = UserFactory.GetUnassignedUser(),
                ButtonFunctions = new UniversalValue[0],
                WirelessDevice = wirelessDevice
            };

            if (wirelessDevice is Domain.WirelessDevices.RemoteControllers.RemoteController)
            {
                var rmc = wirelessDevice as Domain.WirelessDevices.RemoteControllers.RemoteController;
                remoteController.ButtonFunctions = rmc.GetButtonsDefaultFunctions(deviceType);
            }

            return remoteController;
        }

        public static RemoteController GetRemoteController(IRemoteController remoteController)
        {
            var controller = new RemoteController {
                Id = remoteController.Id,
                User = remoteController.User.Clone() as IUser,
                WirelessDevice = remoteController.WirelessDevice.Clone() as WirelessDevice,
                SnapLSections = remoteController.SnapLSections.Select(e => e.Clone() as SectionValue).ToList()
            };

            // Array.Copy fills a new array of equal length, so replacing a slot in the copy leaves
            // the source array alone, though the elements are copied as they are, not through
            // Clone.
            var length = remoteController.ButtonFunctions.Length;
            controller.ButtonFunctions = new UniversalValue[length];
            System.Array.Copy(remoteController.ButtonFunctions, controller.ButtonFunctions, length);

            return controller;
        }
    }
}
