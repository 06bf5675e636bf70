/*
 * Models a remote controller bound to a user and a wireless device, with one function value per
 * button and a list of SnapL sections. Equals compares the device, the user and the button
 * functions by position. Clone gives the copy its own user, device, SnapL sections and button
 * array.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.RemoteController
{
    /// <summary>
    /// Брелок.
    /// </summary>
    public class RemoteController : IRemoteController
    {
        #region Implementation of IRemoteController

        public uint Id { get; set; }
        public IUser User { get; set; }
        /// <summary>
        /// Position matters here: Equals compares entries index by index, and Clone copies them in
        /// the same order.
        /// </summary>
        public UniversalValue[] ButtonFunctions { get; set; }

        #endregion Implementation of IRemoteController

        #region Implementation of IUserAssignableWirelessDevice

        /// <summary>
        /// Беспроводное устройство.
        /// </summary>
        public WirelessDevice WirelessDevice { get; set; }

        #endregion Implementation of IUserAssignableWirelessDevice

        #region Implementation of ISnaplSupported

        /// <summary>
        /// Секции SnapL.
        /// </summary>
        public ICollection<SectionValue> SnapLSections { get; set; } = new List<SectionValue>();

        #endregion Implementation of ISnaplSupported

        #region Implementation of ICloneable
        
        public override bool Equals(object obj)
        {
            var other = obj as RemoteController;
            if (other == null)
            {
                return false;
            }

            // WirelessDevice, ButtonFunctions and User must be non-null on this object, or a
            // NullReferenceException is thrown. Id and SnapLSections take no part in the
            // comparison.
            if (!WirelessDevice.Equals(other.WirelessDevice) ||
                (ButtonFunctions.Length != other.ButtonFunctions.Length) ||
                (User.Equals(other.User) == false))
            {
                return false;
            }

            for (var i = 0; i < ButtonFunctions.Length; i++)
            {
                // Entries are compared with UniversalValue's != operator, position by position, so
                // arrays holding the same values in a different order are unequal.
                if (ButtonFunctions[i] != other.ButtonFunctions[i])
                {
                    return false;
                }
            }
            return true;
        }

        public object Clone()
        {
            IRemoteController @object = this;
            // User and WirelessDevice are cloned, so a null in either one throws. SnapL sections
            // are cloned one by one into a new list.
            var retval = new RemoteController
            {
                Id = @object.Id,
                User = @object.User.Clone() as IUser,
                WirelessDevice = @object.WirelessDevice.Clone() as WirelessDevice,
                // SnapLSections.
                SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList()
            };

            var count = @object.ButtonFunctions.Length;
            retval.ButtonFunctions = new UniversalValue[count];
            // Array.Copy of a reference-type array copies references, so the new array is separate
            // but its slots point at the same UniversalValue instances.
            Array.Copy(@object.ButtonFunctions, retval.ButtonFunctions, count);
            return retval;
        }
        #endregion Implementation of ICloneable
    }
}
