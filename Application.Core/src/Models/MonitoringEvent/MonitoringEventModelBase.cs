/*
 * Serves as the abstract base for event models held in monitoring group trees. It keeps the linked
 * device event together with a number taken from it, flags that decide how device event lists
 * treat the model, and optional smart home zone or TALROLOR event links.
 */
using System;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Zone;

namespace Application.Core.Models.MonitoringEvent
{
    public abstract class MonitoringEventModelBase
    {
        private string _nameGrouped;
        private MonitoringEventBase _deviceEvent;

        public string Name { get; set; }

        public string NameGrouped
        {
            // An empty or null stored value falls back to `Name`, so assigning null or an empty
            // string restores the fallback.
            get => !string.IsNullOrEmpty(_nameGrouped) ? _nameGrouped : Name;
            set => _nameGrouped = value;
        }

        public MonitoringGroupType MonitoringGroupType { get; set; }

        public MonitoringEventBase DeviceEvent
        {
            get => _deviceEvent;
            set
            {
                _deviceEvent = value;
                // The setter reads `EventNumber` straight away, so assigning null throws. It also
                // overwrites any number set earlier with `SetVirtualNumber`, so `DeviceEvent` must
                // be set first.
                VirtualNumber = value.EventNumber;
            }
        }

        public byte VirtualNumber { get; private set; }

        /// <summary>
        /// `IsDeviceEvent` is derived and cannot be set; the TALROLOR `AddGroup` skips models for
        /// which it is false.
        /// </summary>
        public bool IsDeviceEvent => IsMonitoringEvent || IsSmsNotificationEvent;

        public bool IsMonitoringEvent { get; set; }

        public bool IsSmsNotificationEvent { get; set; }

        public bool IsGroupEvent { get; set; }

        public bool IsSmartHomeEvent => IsSmartHomeZoneEvent || IsSmartHomeTalrolorEvent;

        public bool IsSmartHomeZoneEvent => SmartHomeZoneEvent != null;

        public ZoneEvent SmartHomeZoneEvent { get; set; }

        public bool IsSmartHomeTalrolorEvent => SmartHomeTalrolorEvent != null;

        public TalrolorEvent SmartHomeTalrolorEvent { get; set; }

        public override string ToString()
        {
            // `DeviceEvent` must be set before this is called, otherwise it throws.
            return $"** {Name} (Type {(byte) DeviceEvent.EventType}, Number {DeviceEvent.EventNumber}){Environment.NewLine}";
        }

        /// <summary>
        /// Setting a custom number also clears `IsGroupEvent`.
        /// </summary>
        public void SetVirtualNumber(byte value)
        {
            VirtualNumber = value;
            IsGroupEvent = false;
        }
    }
}
