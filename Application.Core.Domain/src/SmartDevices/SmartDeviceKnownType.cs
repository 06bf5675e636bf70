/*
 * Holds two enums of hex identifiers. The known device types have no Description attributes, and
 * some device kinds have several codes. The manufacturer codes each carry a Description text.
 * Neither enum is marked as flags, so every value stands alone.
 */
using System.ComponentModel;

namespace Application.Core.Domain.SmartDevices
{
    public enum SmartDeviceKnownType
    {
        Fibaro_Thermostat = 0x1301,
        Fibaro_Wallplug_1 = 0x600,
        Fibaro_Wallplug_2 = 0x602,
        Fibaro_Wallplug_3 = 0x1401,
        Fibaro_Dimmer = 0x0102,
        Fibaro_DoorWindow_1 = 0x0700,
        Fibaro_DoorWindow_2 = 0x0702,
        Fibaro_PIR_1 = 0x0800,
        Fibaro_PIR_2 = 0x0801,
    }

    public enum SmartDeviceManufacturer
    {
        [Description("Fibaro")]
        Fibaro = 0x010F,
        [Description("Eurotronics")]
        Eurotronics = 0x0148,
        [Description("Siterwell")]
        Siterwell = 0x0266,
    }
}
