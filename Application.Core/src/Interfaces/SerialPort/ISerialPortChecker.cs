/*
 * Reports whether the monitoring port and the configuration port are in use.
 */
namespace Application.Core.Interfaces.SerialPort
{
    public interface ISerialPortChecker
    {
        bool IsMonitoringPortInUse { get; }

        bool IsConfigurationPortInUse { get; }
    }
}
