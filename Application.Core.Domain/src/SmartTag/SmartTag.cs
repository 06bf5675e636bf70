/*
 * Holds a tag's numeric Id, the user and wireless device it is assigned to, and a list of
 * SectionValue entries. Equals compares Id, WirelessDevice and User. Clone makes a deep copy by
 * cloning the user, the device and each section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;

namespace Application.Core.Domain.SmartTag
{
    public class SmartTag : ISmartTag, IUserAssignableWirelessDevice, ICloneable
    {
        // ISmartTag
        #region ISmartTag

        public uint Id { get; set; }

        // ISmartTag
        #endregion ISmartTag

        // IUserAssignableWirelessDevice
        #region IUserAssignableWirelessDevice

        /// <summary>
        /// The user who the wireless device has been assigned to.
        /// </summary>
        public IUser User { get; set; }

        /// <summary>
        /// The wireless device.
        /// </summary>
        public WirelessDevice WirelessDevice { get; set; }

        // IUserAssignableWirelessDevice
        #endregion IUserAssignableWirelessDevice

        #region properties

        public ICollection<SectionValue> SnapLSections { get; set; } = new List<SectionValue>();

        #endregion properties

        #region methods

        public override bool Equals(object obj)
        {
            var smartTag = obj as SmartTag;

            if (smartTag == null)
            {
                return false;
            }

            // WirelessDevice and User are compared through their own Equals methods; SnapLSections
            // take no part in equality.
            return
                Id == smartTag.Id &&
                WirelessDevice.Equals(smartTag.WirelessDevice) &&
                User.Equals(smartTag.User);
        }

        /// <summary>
        /// Returns the default object hash, which uses none of the fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public object Clone()
        {
            var temp = (ISmartTag) this;
            // Each member is cloned through its own Clone and cast with as, so a Clone that
            // returns another type leaves that member null. The sections are copied into a new
            // list.
            return new SmartTag
            {
                Id = temp.Id,
                User = temp.User.Clone() as IUser,
                WirelessDevice = temp.WirelessDevice.Clone() as WirelessDevice,
                SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList(),
            };
        }

        #endregion
    }
}
