/*
 * Smart device categories numbered 0 to 4, with Unknown at 255, the largest value a byte holds.
 * Its description reads UnknownDevice.
 */
using System.ComponentModel;

namespace Application.Core.Domain.SmartDevices
{
    public enum SmartDeviceClass
    {
        [Description("Thermostat")]
        Thermostat = 0,
        [Description("Wallplug")]
        Wallplug = 1,
        [Description("Dimmer")]
        Dimmer = 2,
        [Description("DoorWindow")]
        DoorWindow = 3,
        [Description("PIR")]
        PIR = 4,
        [Description("UnknownDevice")]
        Unknown = 255,
    }
}
