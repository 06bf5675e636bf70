/*
 * Chooses the observable wrapper for a smart device from its Class value, with a generic wrapper
 * for any class not listed.
 */
using Application.Core.Domain.SmartDevices;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public static class SmartDeviceObservableFactory
    {
        public static SmartDeviceObservable Get(SmartDevice smartDevice)
        {
            // Each object is cast with as to the type that matches its Class; if the runtime type
            // does not match, the specific wrapper receives null. Any Class value outside these
            // five falls through to the base SmartDeviceObservable.
            switch (smartDevice.Class)
            {
                case SmartDeviceClass.Thermostat:
                    return new SmartDeviceThermostatObservable(smartDevice as SmartDeviceThermostat);
                case SmartDeviceClass.Wallplug:
                    return new SmartDeviceWallplugObservable(smartDevice as SmartDeviceWallplug);
                case SmartDeviceClass.Dimmer:
                    return new SmartDeviceDimmerObservable(smartDevice as SmartDeviceDimmer);
                case SmartDeviceClass.DoorWindow:
                    return new SmartDeviceDoorWindowObservable(smartDevice as SmartDeviceDoorWindow);
                case SmartDeviceClass.PIR:
                    return new SmartDevicePIRObservable(smartDevice as SmartDevicePIR);
            }

            return new SmartDeviceObservable(smartDevice);
        }
    }
}
