/*
 * Wireless device assignable to a user, carrying an array of UniversalValue button functions.
 */
using Application.Core.Utils;
using System;

namespace Application.Core.Domain.RemoteController
{
    public interface IRemoteController : WirelessDevices.IUserAssignableWirelessDevice, ICloneable
    {
        UniversalValue[] ButtonFunctions { get; set; }
    }
}
