/*
 * Builds SmartTag objects: empty ones from an index, ones from a wireless device that start with
 * the unassigned user, ones whose user is looked up from a list, and deep copies of an existing
 * tag. The list overload builds on the device overload and then replaces its user.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;

namespace Application.Core.Factories
{
    public static class SmartTagFactory
    {
        public static byte NotAssigned = 255;

        public static SmartTag GetSmartTag(uint index)
        {
            return new SmartTag {Id = index};
        }

        public static SmartTag GetSmartTag(WirelessDevice wirelessDevice)
        {
            return new SmartTag { Id = wirelessDevice.Number, User = UserFactory.GetUnassignedUser(), WirelessDevice = wirelessDevice };
        }

        public static SmartTag GetSmartTag(ICollection<IUser> users, WirelessDevice wirelessDevice)
        {
            var smartTag = GetSmartTag(wirelessDevice);

            // The user is the one whose Id equals the device's KeeloqCounter.Resync. No match
            // gives the unassigned user again. SingleOrDefault throws if two users share that Id.
            smartTag.User = users.SingleOrDefault(e => e.Id == wirelessDevice.KeeloqCounter.Resync) ?? UserFactory.GetUnassignedUser();

            return smartTag;
        }

        public static SmartTag GetSmartTag(ISmartTag smartTag)
        {
            // Builds a copy through Clone on the user, the device and each SectionValue, so edits
            // to the copy do not reach the source. A Clone that returns another type leaves null
            // through the "as" cast.
            return new SmartTag
            {
                Id = smartTag.Id,
                User = smartTag.User.Clone() as IUser,
                WirelessDevice = smartTag.WirelessDevice.Clone() as WirelessDevice,
                SnapLSections = smartTag.SnapLSections.Select(e => e.Clone() as SectionValue).ToList()
            };
        }
    }
}
