/*
 * Rebuilds device history from a raw byte stream. A byte-level state machine looks for a four-byte
 * page marker and then copies a fixed number of bytes into a page buffer. Each full page is
 * checked against its stored page number and split into entries that start with a guard byte.
 * Entries that pass the CRC check are decoded into monitor events by a monitor-state instance.
 * Parsed pages are kept sorted by a key taken from their page number, and HistoryEvents and
 * HistoryErrors flatten them in that order. Parser state persists between Feed calls, so a page
 * may arrive split across several calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Services;
using Application.Core.Services.MonitorState;
using Application.Core.Domain.Monitor.MonitorEvents;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.Utils
{
    public class HistoryParser
    {
        /// <summary>
        /// Starts at START, the enum default, and advances one step per matching marker byte.
        /// </summary>
        private ParserState _currentState;

        private const byte EFIFO_PAGE_MARK_1 = 0xAA;
        private const byte EFIFO_PAGE_MARK_2 = 0x55;
        private const byte EFIFO_PAGE_MARK_3 = 0x55;
        private const byte EFIFO_PAGE_MARK_4 = 0xAA;

        // for legacy controllers (and clients), only 1024 is valid
        private const int EFIFO_SYSLOG_PAGE_SIZE = 1024;
        private const int EFIFO_SYSLOG_PAGE_SIZE_V2 = 4096;

        private const byte EFIFO_SYSLOG_GUARD_MARK = 0xA5;
        private const byte EFIFO_SYSLOG_END_MARK = 0xF5;

        /// <summary>
        /// Keyed by page number times 1024, with collisions pushed to the next free key. The
        /// enumerations below therefore yield pages in ascending page-number order.
        /// </summary>
        private readonly SortedList<long, HistoryPage> _historyPages;

        private readonly ICrcService _crcService;

        private readonly IMonitorState _monitorState;

        /// <summary>
        /// Next write position in _currentPage, which is also the number of bytes collected for the
        /// current page.
        /// </summary>
        private int _currentPageMark;

        private readonly byte[] _currentPage;
        private readonly int _pageSize;
        private readonly int _fifoVer;

        /// <summary>
        /// Lazy: each enumeration walks the pages parsed so far.
        /// </summary>
        public IEnumerable<MonitorEventBase> HistoryEvents => _historyPages.SelectMany(p => p.Value.Entries);

        public IEnumerable<string> HistoryErrors => _historyPages.SelectMany(p => p.Value.Errors);

        public HistoryParser(int fifoVer, bool logEventData = true)
        {
            // The buffer is the FIFO page size less four bytes, the length of the page marker.
            // Versions 0 and 1 give 1020 bytes; any other version gives 4092.
            _pageSize = GetFifoPageSize(fifoVer) - 4;
            _currentPage = new byte[_pageSize];

            _historyPages = new SortedList<long, HistoryPage>();

            _fifoVer = fifoVer;
            
            _crcService = Mvx.IoCProvider.Resolve<ICrcService>();
            // App registers IMonitorState with RegisterType, so each parser decodes entries with
            // its own monitor-state instance.
            _monitorState = Mvx.IoCProvider.Resolve<IMonitorState>();
            _monitorState.LogMonitorEvents = logEventData;
        }

        /// <summary>
        /// Bytes are fed one at a time through the state machine.
        /// </summary>
        public void Feed(byte[] data, int fifoVersion)
        {
            foreach (byte b in data)
            {
                Feed(b);
            }
        }

        private void Feed(byte b)
        {
            switch (_currentState)
            {
                case ParserState.START:
                    if (b == EFIFO_PAGE_MARK_1)
                    {
                        _currentState = ParserState.PAGE_MARK_1_FOUND;
                    }
                    break;
                // A repeated first marker byte keeps the match alive, so a run of such bytes
                // before the rest of the marker still syncs.
                case ParserState.PAGE_MARK_1_FOUND:
                    if (b == EFIFO_PAGE_MARK_2)
                    {
                        _currentState = ParserState.PAGE_MARK_2_FOUND;
                    }
                    else if (b == EFIFO_PAGE_MARK_1)
                    {
                        _currentState = ParserState.PAGE_MARK_1_FOUND;
                    }
                    else
                    {
                        _currentState = ParserState.START;
                    }
                    break;
                case ParserState.PAGE_MARK_2_FOUND:
                    if (b == EFIFO_PAGE_MARK_3)
                    {
                        _currentState = ParserState.PAGE_MARK_3_FOUND;
                    }
                    else if (b == EFIFO_PAGE_MARK_1)
                    {
                        _currentState = ParserState.PAGE_MARK_1_FOUND;
                    }
                    else
                    {
                        _currentState = ParserState.START;
                    }
                    break;
                // Once the marker is complete, the bytes that follow go into the page buffer until
                // it is full.
                case ParserState.PAGE_MARK_3_FOUND:
                    if (b == EFIFO_PAGE_MARK_4)
                    {
                        _currentState = ParserState.IN_PAGE;
                        StartNewPage();
                    }
                    else
                    {
                        _currentState = ParserState.START;
                    }
                    break;
                case ParserState.IN_PAGE:
                    // After a full page is parsed, the machine goes back to hunting for the next
                    // marker.
                    if (FeedPage(b))
                    {
                        _currentState = ParserState.START;
                        _currentPageMark = 0;
                    }
                    break;
            }
        }

        private int GetFifoPageSize(int fifoVersion)
        {
            if (fifoVersion == 0 || fifoVersion == 1)
            {
                return EFIFO_SYSLOG_PAGE_SIZE;
            }

            return EFIFO_SYSLOG_PAGE_SIZE_V2;
        }

        /// <summary>
        /// Reads four bytes little-endian, lowest byte first. A null array or an out-of-range
        /// offset gives 0.
        /// </summary>
        private int GetLEInt(byte[] dta, int offset)
        {
            if (dta == null || offset + 3 >= dta.Length)
            {
                return 0;
            }

            return (dta[offset + 3] << 24) | (dta[offset + 2] << 16) | (dta[offset + 1] << 8) | dta[offset];
        }

        private uint GetLEUint(byte[] dta, int offset)
        {
            if (dta == null || offset + 3 >= dta.Length)
            {
                return 0;
            }

            return ((uint)dta[offset + 3] << 24) | ((uint)dta[offset + 2] << 16) | ((uint)dta[offset + 1] << 8) | dta[offset];
        }

        /// <summary>
        /// Parses whatever bytes are still buffered before the write position is reset for the new
        /// page.
        /// </summary>
        private void StartNewPage()
        {
            if (_currentPageMark != 0)
            {
                ParsePage(_currentPage, _currentPageMark);
            }

            _currentPageMark = 0;
        }

        private bool FeedPage(byte b)
        {
            _currentPage[_currentPageMark++] = b;
            
            if (_currentPageMark >= _pageSize)
            {
                ParsePage(_currentPage, _currentPageMark);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pages shorter than 8 bytes cannot hold the page number and its complement, so they are
        /// ignored.
        /// </summary>
        private void ParsePage(byte[] page, int len)
        {
            if (len < 8)
            {
                return;
            }

            int pageStartOffset = 0;
            if (_fifoVer == 1)
            {
                // TCP command sends redundant page number
                pageStartOffset = 4;
            }

            int sq = GetLEInt(page, pageStartOffset);
            int sqXor = GetLEInt(page, pageStartOffset + 4);

            var historyPage = new HistoryPage(sq);

            // The page number is stored twice, the second time as its bitwise complement: a page
            // number of 5 is paired with -6. A mismatch is recorded as an error, but the page is
            // still parsed.
            if (sq != ~sqXor)
            {
                historyPage.Errors.Add("Page number may be incorrect!");
            }

            int headStart = pageStartOffset + 8;

            var entryStart = headStart;
            var entryNo = 1;
            // Entry header layout: a guard byte, a four-byte checksum at +1, a four-byte data
            // length at +5, and for versions 1 and 3+ five more bytes, which makes it 14 instead
            // of 9.
            int headerLen = (_fifoVer == 0 || _fifoVer == 2) ? 9 : 14;
            // Scans for guard bytes. An entry is accepted only if the byte just past its declared
            // data is another guard or the end mark, which filters out guard values that appear
            // inside data.
            for (; headStart < len; headStart++)
            {
                if (page[headStart] == EFIFO_SYSLOG_GUARD_MARK)
                {
                    if (page.Length >= headStart + headerLen)
                    {
                        var length = (int)GetLEUint(page, headStart + 5);

                        if (length > 0)
                        {
                            // Example with a 9-byte header: a guard at 8 with length 20 points to
                            // 8 + 9 + 20 = 37, which must hold a guard or the end mark.
                            entryStart = headStart + headerLen + length;

                            if (entryStart < page.Length)
                            {

                                if (page[entryStart] == EFIFO_SYSLOG_GUARD_MARK || page[entryStart] == EFIFO_SYSLOG_END_MARK)
                                {
                                    ParseSingleEntry(historyPage, entryNo++, page, headStart, entryStart, headerLen);
                                    // Set one short because the loop increment then lands exactly
                                    // on the next entry's guard.
                                    headStart = entryStart - 1;
                                }
                            }
                        }
                    }
                }
            }

            // Pages with no decoded entries are dropped, and so are the errors recorded for them.
            if (historyPage.Entries.Count > 0)
            {
                AddHistoryPage(historyPage);
            }
        }

        private void AddHistoryPage(HistoryPage historyPage)
        {
            // Always multiplied by 1024, whatever the FIFO version. Page 3 gets key 3072, and a
            // second page 3 gets 3073.
            int eqSeqNum = historyPage.SQ * EFIFO_SYSLOG_PAGE_SIZE;
            while (_historyPages.ContainsKey(eqSeqNum))
            {
                eqSeqNum++;
            }

            _historyPages.Add(eqSeqNum, historyPage);
        }

        private void ParseSingleEntry(HistoryPage page, int entryNo, byte[] pageData, int start, int end, int headerLen)
        {
            // The span includes the closing marker byte. For the example above, 37 - 8 + 1 = 30
            // bytes.
            int len = end - start + 1;

            if (len <= headerLen)
            {
                return;
            }

            uint checksum = GetLEUint(pageData, start + 1);
            int dataLen = (int)GetLEUint(pageData, start + 5);

            // The CRC covers everything from the length field to the end of the data: dataLen +
            // headerLen - 5 bytes, which is 24 for a 20-byte entry with a 9-byte header.
            var buffer = _crcService.GetCrc32(pageData, start + 5, dataLen + headerLen - 5);

            // Rejects a zero or negative length, or a declared length that does not fit between
            // the header and the closing marker.
            if (dataLen <= 0 || len - headerLen < dataLen)
            {
                page.Errors.Add($"Entry {entryNo} has too short size!");
                return;
            }

            if (buffer != checksum)
            {
                page.Errors.Add($"Entry {entryNo} has checksum error!");
                return;
            }

            var dataStart = start + headerLen;

            var entryData = new byte[dataLen];
            Array.Copy(pageData, dataStart, entryData, 0, dataLen);

            // One entry's payload may decode into several events, so Consume is called until it
            // returns null.
            _monitorState.Feed(entryData, false);

            var monitorEvent = _monitorState.Consume();
            while (monitorEvent != null)
            {
                page.Entries.Add(monitorEvent);
                monitorEvent = _monitorState.Consume();
            }
        }

        private enum ParserState
        {
            START,
            PAGE_MARK_1_FOUND,
            PAGE_MARK_2_FOUND,
            PAGE_MARK_3_FOUND,
            IN_PAGE
        }

        private class HistoryPage
        {
            public int SQ { get; }
            public IList<string> Errors { get; }
            public IList<MonitorEventBase> Entries { get; }

            public HistoryPage(int sq)
            {
                SQ = sq;
                Errors = new List<string>();
                Entries = new List<MonitorEventBase>();
            }
        }
    }
}
