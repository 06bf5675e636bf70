/*
 * Cloneable smart device contract. Serial number, node and the display and icon strings are
 * read-only. Product, name, type, class, manufacturer and rule are settable.
 */
using System;

namespace Application.Core.Domain.SmartDevices
{
    public interface ISmartDevice : ICloneable
    {
        int SerialNumber { get;}
        int ProductId { get; set; }
        string Name { get; set; }
        int TypeId { get; set; }
        SmartDeviceClass Class { get; set; }
        int Manufacturer { get; set; }
        int Node { get; }
        int Rule { get; set; }

        string DisplayName { get;}
        string DisplayNameFull { get; }
        string IconResourceName { get; }
    }
}
