using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor.MonitorEvents;
using System.Collections.Generic;

namespace Application.Core.Domain.History
{
    /// <summary>
    /// Immutable pairing of the device type with the events parsed from its history.
    /// </summary>
    public class HistoryResult
    {
        /// <summary>
        /// Возвращает тип устройства истории, к которому относятся события 
        /// </summary>
        public DeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Возвращает список распаршенных событий истории
        /// </summary>
        public ICollection<MonitorEventBase> GetDeviceEvents()
        {
            return _deviceEvents;
        }

        /// <summary>
        /// The event collection is kept by reference, not copied.
        /// </summary>
        public HistoryResult(DeviceType deviceType, ICollection<MonitorEventBase> deviceEvents)
        {
            _deviceType = deviceType;
            _deviceEvents = deviceEvents;
        }

        DeviceType _deviceType;
        ICollection<MonitorEventBase> _deviceEvents;
    }
}
