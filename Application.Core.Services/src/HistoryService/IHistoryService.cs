/*
 * Defines the handling of one logical sector of the event history: ProcessHistoryPage turns it
 * into a collection of monitor events, and CheckPageCrc checks its CRC.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Domain.Monitor.MonitorEvents;

namespace Application.Core.Services.HistoryService
{
    public interface IHistoryService
    {
        ICollection<MonitorEventBase> ProcessHistoryPage(HistoryLogicalSector historyLogicalPage);
        void CheckPageCrc(HistoryLogicalSector historyLogicalPage);
    }
}
