/*
 * Cloneable wireless device that can be tied to a user. It carries a uint id, its WirelessDevice
 * data and a collection of SectionValue entries.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.WirelessDevices
{
    public interface IUserAssignableWirelessDevice : ICloneable
    {
        uint Id { get; set; }
        IUser User { get; set; }
        WirelessDevice WirelessDevice { get; set; }
        ICollection<SectionValue> SnapLSections { get; set; }
    }
}
