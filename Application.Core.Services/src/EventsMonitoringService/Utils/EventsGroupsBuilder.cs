/*
 * Assembles a tree of monitoring event groups through chained calls that each return the same
 * builder. Top-level groups are appended in call order, and AddSubGroup and AddEvents act on
 * whichever group was appended last, so a group must be added before either is called. Build
 * returns the accumulated collection itself.
 */
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using System.Collections.Generic;
using System.Linq;
using static Application.Core.Utils.Functions;

namespace Application.Core.Services.EventsMonitoringService.Utils
{
    public class EventsGroupsBuilder
    {
        /// <summary>
        /// Every method shares this one collection, and Build does not reset it, so calls made
        /// after Build keep changing the returned object.
        /// </summary>
        private MonitoringEventGroupsModel _groups;

        public EventsGroupsBuilder()
        {
            _groups = new MonitoringEventGroupsModel();
        }

        // Add groupName
        public EventsGroupsBuilder AddGroup(string groupName)
        {
            _groups.Add(new MonitoringEventGroupModel
            {
                Name = groupName,
                Description = string.Empty,
                MonitoringEvents = new List<MonitoringEventModelBase>()
            });

            return this;
        }

        // Add groupName and description
        public EventsGroupsBuilder AddGroup(string groupName, string description)
        {
            _groups.Add(new MonitoringEventGroupModel
            {
                Name = groupName,
                Description = description,
                MonitoringEvents = new List<MonitoringEventModelBase>()
            });

            return this;
        }

        /// <summary>
        /// The given groups are appended unchanged, and the last of them becomes the target of
        /// later AddSubGroup and AddEvents calls.
        /// </summary>
        public EventsGroupsBuilder AddGroups(ICollection<MonitoringEventGroupModel> groups)
        {
            _groups.AddRange(groups);

            return this;
        }

        // Add sub groups and monitoring events
        public EventsGroupsBuilder AddSubGroup(string groupName, string description, List<MonitoringEventModelBase> monitoringEvents)
        {
            // Last created group group, will be the parent group of created subgroup
            var parentGroup = _groups.Last(); 

            // Unlike top-level names, a subgroup name passes through StripMarks. Its event list is
            // a fresh List, so the cast below always succeeds and the events are added.
            var groupToAdd = new MonitoringEventGroupModel
            {
                Name = StripMarks(groupName),
                Description = description,
                MonitoringEvents = new List<MonitoringEventModelBase>()
            };

            // add subgroup to parent group
            parentGroup.SubGroups.Add(groupToAdd);

            // add events to subgroup
            (groupToAdd.MonitoringEvents as List<MonitoringEventModelBase>)?.AddRange(monitoringEvents);

            return this;
        }

        /// <summary>
        /// Events are added only when the last group's MonitoringEvents is a List; otherwise the
        /// cast yields null and nothing is added.
        /// </summary>
        public EventsGroupsBuilder AddEvents(List<MonitoringEventModelBase> events)
        {
            (_groups.Last()?.MonitoringEvents as List<MonitoringEventModelBase>)?.AddRange(events);

            return this;
        }

        public MonitoringEventGroupsModel Build()
        {
            return _groups;
        }
    }
}
