/*
 * Reports whether the monitoring or the configuration serial port is in use. A port counts as busy
 * when its own adapter is open. It also counts as busy when the other adapter is open and both
 * connection names resolve to the same port.
 */
using Application.Core.Interfaces.SerialPort;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Services;
using Application.Core.Interfaces;  
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public class SerialPortChecker : ISerialPortChecker
    {
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly ISerialPortAdapter _serialPortAdapter;
        private readonly IInformationSerialPortAdapter _informationSerialPortAdapter;

        /// <summary>
        /// The &amp;&amp; binds tighter than ||. For example, with the configuration adapter open
        /// and both names equal to the same address, the monitoring port counts as in use even
        /// though its own adapter is closed.
        /// </summary>
        public bool IsMonitoringPortInUse => _informationSerialPortAdapter.IsOpen || _appConfigurationService.GetInformationConnectionName() == _appConfigurationService.GetConnectionName() && _serialPortAdapter.IsOpen;

        public bool IsConfigurationPortInUse => _serialPortAdapter.IsOpen || _appConfigurationService.GetInformationConnectionName() == _appConfigurationService.GetConnectionName() && _informationSerialPortAdapter.IsOpen;

        public SerialPortChecker(IAppConfigurationService appConfigurationService, ISerialPortAdapter serialPortAdapter, IInformationSerialPortAdapter informationSerialPortAdapter)
        {
            _appConfigurationService = appConfigurationService;
            _serialPortAdapter = serialPortAdapter;
            _informationSerialPortAdapter = informationSerialPortAdapter;
        }
    }
}
