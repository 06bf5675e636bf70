/*
 * Base for transmitter models: it adds a list of partitions and a set of monitoring events to
 * Device and gives outputs numbered default names.
 */
using System.Collections.Generic;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using Application.Core.Resources;

namespace Application.Core.Domain.Device
{
    public abstract class TransmitterDevice : Device, ITransmitterDevice, IOutputFormattingDevice
    {
        public ICollection<TransmitterPartition> Partitions { get; set; }
        public TransmitterMonitoringEvents MonitoringEvents { get; set; }

        /// <summary>
        /// Both collections start empty, so model constructors need not create them.
        /// </summary>
        public TransmitterDevice()
        {
            Partitions = new List<TransmitterPartition>();
            MonitoringEvents = new TransmitterMonitoringEvents();
        }

        public virtual string FormatOutputName(IOutput output)
        {
            // A null output gives 1; otherwise the value is Id plus 1, so Id 0 gives 1.
            int outputId = (output?.Id + 1) ?? 1;
            // Numbers above 2 use the NC-NO-C label: Id 2 gives "3 (NC-NO-C)", and Id 1 gives "2
            // (OUT2)".
            string name = (outputId > 2) ? $"{outputId} (NC-NO-C)" : $"{outputId} (OUT{outputId})";
            return string.Format(Resource.OutputDefaultNameTemplate, name);
        }
    }
}
