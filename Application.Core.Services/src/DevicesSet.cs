/*
 * Gathers device snapshots: each Add wraps a serial and its sections in a DeviceSnapL and appends
 * it to Items, keeping order and allowing duplicate serials.
 */
using System.Collections.Generic;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services
{
    public class DevicesSet : IDevicesSet
    {
        public ICollection<DeviceSnapL> Items { get; }

        public DevicesSet()
        {
            Items = new List<DeviceSnapL>();
        }

        public void Add(uint serial, ICollection<SectionValue> data)
        {
            var device = new DeviceSnapL(serial, data);
            Items.Add(device);
        }
    }
}
