/*
 * Looks up the events factory whose Type equals the device's type and uses it to build the
 * device's grouped monitoring events. It then numbers the top-level groups by position and copies
 * each group's number into every Talrolor event in that group and its subgroups, as the SMS text
 * index. The numbering must come first because the index copy reads each group's Id. A second path
 * flattens the groups into lists of names or default messages, and auto numbering changes how
 * subgroups and events are listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Services.EventsMonitoringService.Utils;
using Application.Core.Utils;

namespace Application.Core.Services {
    public class EventMonitoringService : IEventMonitoringService {
        /// <summary>
        /// Static and shared by every instance. GetEvents scans it in list order and stops at the
        /// first factory whose Type matches, so if two factories reported the same type, the
        /// earlier one would win.
        /// </summary>
        private static readonly ICollection<IEventsFactory> AllFactories = new List<IEventsFactory>
        {
            new LX2NBEventsFactory(),
            new LX20BEventsFactory(),
            new EPX400EventsFactory(),
            new EventsMonitoringService.Utils.Transmitter.EPX400XCEventsFatory(),
            new TALROLOR200NBEventsFactory(),
            new TALROLOR230NWBEventsFactory(),
            new TALROLOR300WEventsFactory()
        };

        #region Metodi

        public MonitoringEventGroupsModel GetEvents(IDevice device) {
            MonitoringEventGroupsModel monitoringEventGroups = null;

            foreach (var factory in AllFactories) {
                if (factory.Type == device.Type) {
                    monitoringEventGroups = factory.GetEvents(device);
                    break;
                }
            }

            // Reached when no factory matched the device type, or when the matching factory
            // returned null.
            if (monitoringEventGroups == null) throw new NotSupportedException("EventMonitoringService: Unknown device type");

            // Ids follow the collection's enumeration order: the first group gets 0, the second 1,
            // and so on. UpdateSmsMessageNumbers below depends on these ids already being set.
            for (byte i = 0; i < monitoringEventGroups.Count; i++)
                monitoringEventGroups.ElementAt(i).Id = i;

            UpdateSmsMessageNumbers(monitoringEventGroups);

            return monitoringEventGroups;
        }

        /// <summary>
        /// Keeps the input order and any duplicate names.
        /// </summary>
        public ICollection<string> GetEventGroupNames(ICollection<MonitoringEventGroupModel> monitoringEventGroupModels) {
            var names = new List<string>();

            foreach (var monitoringEventGroupModel in monitoringEventGroupModels)
                names.Add(monitoringEventGroupModel.Name);

            return names;
        }

        /// <summary>
        /// Concatenates the per-group lists in group order, so each group's subgroup entries come
        /// before its own events.
        /// </summary>
        public ICollection<string> GetDefaultCustomMessages(MonitoringEventGroupsModel monitoringEventGroups, bool useAutoNumbering) {
            var allMessages = new List<string>();

            foreach (var monitoringEventGroup in monitoringEventGroups) {
                var groupMessages = GetSubGroupsAndEvents(monitoringEventGroup, useAutoNumbering);
                allMessages.AddRange(groupMessages);
            }

            return allMessages;
        }

        /// <summary>
        /// With auto numbers, a subgroup adds only its own Name and its contents are not visited.
        /// Without them, the subgroup is flattened recursively, so nested events appear in full.
        /// </summary>
        private ICollection<string> GetSubGroupsAndEvents(MonitoringEventGroupModel monitoringEventGroup, bool useAutoNumbers) {
            var names = new List<string>();

            foreach (var subGroup in monitoringEventGroup.SubGroups) {
                if (useAutoNumbers)
                    names.Add(subGroup.Name);
                else
                    names.AddRange(GetSubGroupsAndEvents(subGroup, useAutoNumbers));
            }

            foreach (var monitoringEvent in monitoringEventGroup.MonitoringEvents) {
                if (useAutoNumbers) {
                    // In auto numbering mode, events of any other group type add nothing.
                    if (monitoringEvent.MonitoringGroupType == MonitoringGroupType.Simple || monitoringEvent.MonitoringGroupType == MonitoringGroupType.InfoExt)
                        names.Add(monitoringEvent.NameGrouped);
                }
                else {
                    // Example: Name "Zone {1} open" with VirtualNumber 5 gives "Zone 5 open". A
                    // name without "{1}" is added unchanged.
                    var eName = monitoringEvent.Name.Replace("{1}", $"{monitoringEvent.VirtualNumber}");
                    names.Add(eName);
                }
            }

            return names;
        }

        private void UpdateSmsMessageNumbers(ICollection<MonitoringEventGroupModel> monitoringEventGroups) {
            foreach (var monitoringEventGroup in monitoringEventGroups) {
                RecursiveUpdateSmsMessageNumbers(monitoringEventGroup, monitoringEventGroup.Id);
            }
        }

        /// <summary>
        /// Every event in nested subgroups gets the id of the top level group, not of its own
        /// subgroup; only TALROLOR event models carry the index.
        /// </summary>
        private void RecursiveUpdateSmsMessageNumbers(MonitoringEventGroupModel monitoringEventGroup, byte id) {
            foreach (var subGroup in monitoringEventGroup.SubGroups) {
                RecursiveUpdateSmsMessageNumbers(subGroup, id);
            }

            foreach (var monitoringEvent in monitoringEventGroup.MonitoringEvents) {
                // Events of any other model type keep their current index.
                if (monitoringEvent is TalrolorMonitoringEventModel monitoringEventModel) {
                    monitoringEventModel.SmsTextIndex = id;
                }
            }
        }
        #endregion
    }
}
