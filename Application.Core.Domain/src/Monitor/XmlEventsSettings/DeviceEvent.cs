/*
 * Plain holder for one device event's type id, event id, code and description.
 */
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class DeviceEvent
    {
        public byte TypeId { get; set; }
        public byte EventId { get; set; }
        public string Code { get; set; }
        public string EventDescription { get; set; }

        /// <summary>
        /// Takes the event id before the type id, the reverse of the property order, so callers
        /// must pass them in this order.
        /// </summary>
        public DeviceEvent(byte eventId, byte typeId, string code, string eventDescription)
        {
            EventId = eventId;
            TypeId = typeId;
            Code = code;
            EventDescription = eventDescription;
        }
    }
}
