/*
 * Turns one logical history page into numbered monitor events, and checks the per-entry CRCs of
 * such a page. ProcessHistoryPage decodes each entry's event frame through the injected monitor
 * state, then stamps every resulting event with the page's sequence number and a running index.
 * CheckPageCrc checks the same entries and reports problems only by throwing.
 */
using Application.Core.Domain.History;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Exceptions;
using Application.Core.Services.MonitorState;
using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Services.HistoryService
{
    public class HistoryService : IHistoryService
    {
        private readonly IMonitorState _monitorState;
        private readonly ICrcService _crcService;

        public HistoryService(IMonitorState monitorState, ICrcService crcService)
        {
            _monitorState = monitorState;
            _crcService = crcService;
        }

        /// <summary>
        /// Indices run across the whole page, not per entry: if the first entry yields two events
        /// and the second yields one, they get 0, 1 and 2. PageData is read here without a null
        /// test.
        /// </summary>
        public ICollection<MonitorEventBase> ProcessHistoryPage(HistoryLogicalSector historyLogicalPage)
        {
            var events = new List<MonitorEventBase>();
            int sectorNumber = historyLogicalPage.PageData.SequentialNumber;
            int eventIndex = 0;
            foreach (var entry in historyLogicalPage.PageData.HistoryEntries)
            {
                foreach (var monitorEvent in _monitorState.GetMonitorEventsFromData(entry.EventFrame))
                {
                    monitorEvent.SectorNumber = sectorNumber;
                    monitorEvent.EventIndex = eventIndex++;
                    events.Add(monitorEvent);
                }
            }
            return events;
        }

        public void CheckPageCrc(HistoryLogicalSector historyLogicalPage)
        {
            if (historyLogicalPage.PageData == null)
            {
                throw new HistoryOverridenException();
            }
            foreach (var entry in historyLogicalPage.PageData.HistoryEntries)
            {
                // The checksum covers the entry's DataSize converted to bytes, followed by its
                // event frame. The first mismatch throws, and a page with no entries passes.
                var crcShouldBe = _crcService.GetCrc32(
                    Converters.ToBytes(entry.DataSize).Concat(entry.EventFrame), 0, -1);
                if (crcShouldBe != entry.Crc)
                {
                    throw new WrongCrcException();
                }
            }
        }
    }
}
