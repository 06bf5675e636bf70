/*
 * Adds transmitter partitions and transmitter monitoring events to the common device view.
 */
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Partitions;
using System.Collections.Generic;

namespace Application.Core.Domain.Device
{
    public interface ITransmitterDevice : IDevice
    {
        ICollection<TransmitterPartition> Partitions { get; set; }
        TransmitterMonitoringEvents MonitoringEvents { get; set; }
    }
}
