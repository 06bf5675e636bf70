/*
 * Defines building a device's monitoring event groups, listing the names of given groups, and
 * producing default custom messages for those groups, optionally auto-numbered.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Models;

namespace Application.Core.Services
{
    public interface IEventMonitoringService
    {
        MonitoringEventGroupsModel GetEvents(IDevice device);

        ICollection<string> GetEventGroupNames(ICollection<MonitoringEventGroupModel> monitoringEventGroupModels);

        ICollection<string> GetDefaultCustomMessages(MonitoringEventGroupsModel monitoringEventGroups, bool useAutoNumbering);
    }
}
