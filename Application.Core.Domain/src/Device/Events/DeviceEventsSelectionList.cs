/*
 * Records, per event id, whether an event is selected and answers lookups by event object. It also
 * reports counts and gives a key-sorted copy of the entries. Entries are added or changed only
 * through SetEvent or the inherited dictionary members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Monitoring.MonitoringEvent;

namespace Application.Core.Domain.Device.Events
{
    #region Device events
    
    /// <summary>
    /// Keys are event ids and values are selection states, so an id can be present but deselected.
    /// </summary>
    public class DeviceEventsSelectionList : Dictionary<ushort, bool>
    {
        public DeviceEventsSelectionList()
        {
        }

        /// <summary>
        /// Check is event selected for keypad memory
        /// </summary>
        /// <param name="deviceEvent">Event</param>
        /// <returns>True if event selected</returns>
        public bool Selected(MonitoringEventBase deviceEvent)
        {
            // A null event throws when Id is read. An id that was never set counts as not
            // selected.
            var id = deviceEvent.Id;
            if (!ContainsKey(id))
            {
                return false;
            }

            return this[id];
        }

        /// <summary>
        /// Change event status
        /// </summary>
        /// <param name="deviceEvent">Event</param>
        /// <param name="selected">Is event selected</param>
        public void SetEvent(MonitoringEventBase deviceEvent, bool selected)
        {
            // Overwrites the state of an existing id instead of adding it again, so repeated calls
            // do not throw for duplicate keys.
            var id = deviceEvent.Id;
            if (ContainsKey(id))
            {
                this[id] = selected;
            }
            else
            {
                Add(id, selected);
            }
        }
        
        public bool AnySelected(object deviceEventsListObject)
        {
            var result = false;
            // Only an actual List<MonitoringEventBase> is checked. Null, arrays and lists of a
            // derived event type fail the pattern and give false.
            if (deviceEventsListObject is List<MonitoringEventBase> deviceEventsList)
            {
                foreach (var deviceEvent in deviceEventsList)
                {
                    if (Selected(deviceEvent))
                    {
                        // Stops at the first selected event.
                        return true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// EventsCount includes deselected entries and SelectedEventsCount does not: {1:true,
        /// 2:false} gives 2 and 1.
        /// </summary>
        public int EventsCount => Count;

        public int SelectedEventsCount => this.Count(e => e.Value);

        public List<KeyValuePair<ushort, bool>> SortedList()
        {
            // Sorts a copy by ascending id; the dictionary itself is not reordered.
            var list = this.ToList();
            list.Sort((pair1, pair2) => pair1.Key.CompareTo(pair2.Key));
            return list;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public static string ToString(KeyValuePair<ushort, bool> pair)
        {
            // The pair (12, true) gives "/12True/".
            return "/" + pair.Key + pair.Value + "/";
        }
    }

    #endregion
}
