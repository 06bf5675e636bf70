/*
 * Base for wireless devices that can be assigned to a user. The constructor copies the device's id
 * and wireless device and resolves its user against the supplied list, falling back to an
 * unassigned user. ToString composes a label from the serial number, device and user, and
 * AddOrUpdateSection keeps at most one section value per type.
 */
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Snap.Packets;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public abstract class UserAssignableDeviceObservable : MvxNotifyPropertyChanged, IListItem, Application.Core.Interfaces.IGroupedModel
    {
        public WirelessDevice WirelessDevice
        {
            get => _wirelessDevice;
            set => SetProperty(ref _wirelessDevice, value);
        }

        public uint Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public IUser User
        {
            get => _user;
            set => SetProperty(ref _user, value);
        }

        public string IconResourceName
        {
            get
            {
                // Falls back to a fixed icon name when no wireless device is set.
                if (WirelessDevice != null)
                    return WirelessDevice.IconResourceName;
                else
                    return "NoneIcon";
            }
        }

        public virtual ModelGroup Group { get; set; }

        /// <summary>
        /// Requires WirelessDevice and User to be set. User id 0 adds the admin label in
        /// parentheses, other assigned ids add the numbered user name, and the unassigned user adds
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            string serialNumberStr = Functions.WirelessDeviceSerialNumberToString(WirelessDevice.SerialNumber);

            string userDescription = string.Empty;
            if (User.Id != UserFactory.UnassignedUserId)
            {
                if (User.Id == 0)
                    userDescription = " (" + Resource.Admin + ")";
                else
                    userDescription = " (" + string.Format(Resource.UserDefaultNameTemplate, User.Id) + ")";
            }

            return string.Format("{0}: {1}{2}", serialNumberStr, this.WirelessDevice, userDescription);
        }

        public System.Collections.Generic.ICollection<SectionValue> SnapLSections { get; set; } = new System.Collections.Generic.List<SectionValue>();

        public UserAssignableDeviceObservable(IUserAssignableWirelessDevice device, ICollection<IUser> users)
        {
            SnapLSections = new System.Collections.Generic.List<SectionValue>();
            // A fresh unassigned user is built for each instance and used both when the device has
            // no user and as the fallback.
            var ua = new UserObservable(UserFactory.GetUnassignedUser(), 0, false);
            Id = device.Id;

            // Single throws when no user, or more than one, in the list has the device's user id,
            // and the catch then assigns the unassigned user; a null list or a null device user
            // ends the same way.
            try
            {
                if (device.User.Id != UserFactory.UnassignedUserId)
                    User = ((ICollection<IUser>)(users)).Single((e) => (e.Id == device.User.Id));
                else
                {
                    IUser i = ua;
                    User = i;
                }
            }
            catch
            {
                User = ua;
            }

            WirelessDevice = device.WirelessDevice;
        }

        public abstract object Clone();

        /// <summary>
        /// When a section of the same Type exists, the new values are copied into it and the stored
        /// instance is kept; otherwise the passed object itself is added.
        /// </summary>
        public void AddOrUpdateSection(SectionValue section)
        {
            if (SnapLSections.Any(s => s.Type == section.Type)) {
                SnapLSections.First(s => s.Type == section.Type)
                    .CopyFrom(section);
                return;
            }
            SnapLSections.Add(section);
        }

        private WirelessDevice _wirelessDevice;
        private uint _id;
        private IUser _user;
    }
}
