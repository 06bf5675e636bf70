/*
 * A named group of monitoring events with sub-groups. It can print itself as a text block and can
 * pull out the device events of its SMS notification entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Models.MonitoringEvent;

namespace Application.Core.Models
{
    public class MonitoringEventGroupModel
    {
        public byte Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public ICollection<MonitoringEventModelBase> MonitoringEvents { get; set; }

        public MonitoringEventGroupsModel SubGroups { get; set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // A null or empty Description adds nothing. Otherwise the description goes in
            // parentheses after the name, so a group named Alarms with description Fire starts
            // with "* Alarms (Fire)" and a newline. Each event's own ToString follows, and
            // SubGroups are not printed.
            string description = string.IsNullOrEmpty(Description) ? "" : $" ({Description})";
            result.Append($"* {Name}{description}{System.Environment.NewLine}");
            foreach (MonitoringEventModelBase item in MonitoringEvents)
                result.Append(item);
            return result.ToString();
        }

        public MonitoringEventGroupModel()
        {
            // Both collections start empty, so ToString and GetDeviceEvents work on a new
            // instance.
            SubGroups = new MonitoringEventGroupsModel();
            MonitoringEvents = new List<MonitoringEventModelBase>();
        }

        /// <summary>
        /// Keeps only the entries whose IsSmsNotificationEvent is true and returns their
        /// DeviceEvent, in collection order.
        /// </summary>
        public List<MonitoringEventBase> GetDeviceEvents()
        {
            return MonitoringEvents
                .Where(e => e.IsSmsNotificationEvent)
                .Select(e => e.DeviceEvent)
                .ToList();
        }
    }
}
