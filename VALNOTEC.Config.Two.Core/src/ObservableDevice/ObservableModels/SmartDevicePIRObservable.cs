/*
 * Extends the shared smart-device observable with basic and alarm state for a PIR device, read
 * once in the constructor after the base copy. Clone is not overridden, so it returns a clone of
 * the underlying domain device.
 */
using Application.Core.Domain.SmartDevices;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDevicePIRObservable : SmartDeviceObservable, ISmartDeviceBasic, ISmartDeviceAlarm
    {
        #region Properties

        #region Private fields

        private int _basicState;

        private int _alarmState;

        #endregion

        #region Public properties

        public int BasicState
        {
            get => _basicState;
            set => SetProperty(ref _basicState, value);
        }

        public int AlarmState
        {
            get => _alarmState;
            set => SetProperty(ref _alarmState, value);
        }

        #endregion

        #endregion

        public SmartDevicePIRObservable(SmartDevicePIR device) : base(device)
        {
            BasicState = device.BasicState;
            AlarmState = device.AlarmState;
        }
    }
}
