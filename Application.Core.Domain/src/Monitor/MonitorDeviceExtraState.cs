/*
 * Three extra device states coded 0 to 2: service, malfunction and low battery.
 */
namespace Application.Core.Domain.Monitor
{
    public enum MonitorDeviceExtraState
    {
        Service = 0,
        Malfunction = 1,
        BatteryLow = 2,
    }
}
