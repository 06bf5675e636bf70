/*
 * Holds DeviceSnapL entries in Items; Add takes a device serial number together with its parsed
 * SectionValue data.
 */
using System.Collections.Generic;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services
{
    public interface IDevicesSet
    {
        ICollection<DeviceSnapL> Items { get; }

        void Add(uint serial, ICollection<SectionValue> data);
    }
}
