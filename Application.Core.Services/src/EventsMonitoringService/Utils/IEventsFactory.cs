/*
 * Defines a factory for one device type: Type names the DeviceType it serves, and GetEvents
 * returns that device's monitoring event groups.
 */
using Application.Core.Domain.Device;
using Application.Core.Models;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
    public interface IEventsFactory
    {
        DeviceType Type { get; }
        MonitoringEventGroupsModel GetEvents(IDevice device);
    }
}
