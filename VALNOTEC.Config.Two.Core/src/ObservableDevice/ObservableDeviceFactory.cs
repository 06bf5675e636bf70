/*
 * Picks the observable wrapper for a loaded device by testing which device interface it
 * implements, and passes the monitoring event groups on to that wrapper's constructor.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Device;
using Application.Core.Models;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public static class ObservableDeviceFactory
    {
        /// <summary>
        /// Returns null when the device implements neither ITalrolorDevice nor ITransmitterDevice,
        /// including when device itself is null, so callers must check the result.
        /// </summary>
        public static IObservableDevice Create(IDevice device, MonitoringEventGroupsModel monitoringEventGroups)
        {
            IObservableDevice observableDevice = null;
            var talrolorDevice = device as ITalrolorDevice;
            var transmitterDevice = device as ITransmitterDevice;
            // ITalrolorDevice is checked first, so a device that implements both interfaces becomes a
            // Talrolor model.
            if (talrolorDevice != null)
            {
                observableDevice = new TalrolorObservableDevice(talrolorDevice, monitoringEventGroups);
            }
            else if (transmitterDevice != null)
            {
                observableDevice = new TransmitterObservableDevice(transmitterDevice, monitoringEventGroups);
            }

            return observableDevice;
        }
    }
}
