/*
 * A plain list of monitoring event groups, the type of MonitoringEventGroupModel.SubGroups.
 */
using System.Collections.Generic;

namespace Application.Core.Models
{
    public class MonitoringEventGroupsModel : List<MonitoringEventGroupModel>
    {
    }
}
