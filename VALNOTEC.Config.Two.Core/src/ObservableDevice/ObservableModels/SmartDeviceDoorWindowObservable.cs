/*
 * Extends the shared smart-device observable with basic and alarm state for a door/window device.
 * The constructor runs the base copy first and then reads both states from the domain object.
 */
using Application.Core.Domain.SmartDevices;


namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceDoorWindowObservable : SmartDeviceObservable, ISmartDeviceBasic, ISmartDeviceAlarm
    {
        #region Properties

        #region Private fields

        private int _basicState;

        private int _alarmState;

        #endregion

        #region Public properties

        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when the value actually
        /// differs.
        /// </summary>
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

        #region Constructors

        public SmartDeviceDoorWindowObservable(SmartDeviceDoorWindow device) : base(device)
        {
            BasicState = device.BasicState;
            AlarmState = device.AlarmState;
        }

        #endregion

    }
}
