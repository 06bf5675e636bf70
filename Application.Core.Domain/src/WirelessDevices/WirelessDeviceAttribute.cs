/*
 * Empty marker attribute placed on each concrete WirelessDevice model class.
 */
using System;

namespace Application.Core.Domain.WirelessDevices
{
    public class WirelessDeviceAttribute : Attribute
    {
    }
}
