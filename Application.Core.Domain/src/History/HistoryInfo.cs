/*
 * Describes a history log area: the start and end addresses of the log and of its events region,
 * plus the sector count. All values are fixed at construction.
 */
namespace Application.Core.Domain.History
{
    public class HistoryInfo
    {
        public uint LogAddressStart { get;  private set; }
        public uint LogAddressEnd { get; private set; }
        public uint LogEventsAddressStart { get; private set; }
        public uint LogEventsAddressEnd { get; private set; }
        public int SectorsCount { get; private set; }

        public HistoryInfo(uint logAddressStart, uint logAddressEnd,
            uint logEventsAddressStart, uint logEventsAddressEnd,
            int sectorsCount)
        {
            LogAddressStart = logAddressStart;
            LogAddressEnd = logAddressEnd;
            LogEventsAddressStart = logEventsAddressStart;
            LogEventsAddressEnd = logEventsAddressEnd;
            SectorsCount = sectorsCount;
        }

        /// <summary>
        /// Used when only the sector count is known; all four addresses are zero.
        /// </summary>
        public HistoryInfo(int sectorsCount) : this(0, 0, 0, 0, sectorsCount)
        {
        }
    }
}
