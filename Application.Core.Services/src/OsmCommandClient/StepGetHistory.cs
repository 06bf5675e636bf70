/*
 * Reads the panel's event history page by page and hands each page to the client's Actions. Run
 * throws OsmClientException when the efifo range or its page size is unknown. Both phases, headers
 * and then whole pages, go through ReadRanges, which sends windowed asynchronous requests and
 * terminates the client on any error or wrong answer. Run checks the terminate flag after each
 * phase and before each page, so a failed read stops the job without delivering partial data.
 * Progress runs from 0 to 100 over the pages read, not over the headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Reads the event history (efifo) from the panel's flash. The efifo range and version come
    /// from the device attributes; the version gives the page size. First the 12-byte header of
    /// every page is read to find the written pages and their sequential numbers, then the pages
    /// are read whole from the newest to the oldest and handed over one by one. Reading stops when
    /// the receiver rejects a page.
    /// </summary>
    public class StepGetHistory : OsmCommandClientOperation
    {
        /// <summary>
        /// The first 4 bytes of a valid page header must equal this value; pages that fail the
        /// check are skipped.
        /// </summary>
        private const uint PageMark = 0xAA5555AA;

        public void Run(OsmCommandClientOperationInterface osmClient, IDevice device, int multiPackets)
        {
            osmClient.Log.Info("Getting history");
            osmClient.Actions.ChangeProgressValue(0);

            var efifoBegin = ReadAttribute(osmClient, DeviceInfo.ScmdIdEfifoBegin);
            var efifoEnd = ReadAttribute(osmClient, DeviceInfo.ScmdIdEfifoEnd);
            // Unlike the users step, a missing or empty range throws instead of returning null.
            if (efifoBegin == null || efifoEnd == null || efifoEnd.Value <= efifoBegin.Value)
            {
                throw new OsmClientException("History range not available");
            }

            // The relay reports the events FIFO version in the reserved attribute 18.
            var version = osmClient.DeviceAttributes?.Value(DeviceInfo.Reserv18) ?? 0;
            var pageSize = osmClient.Actions.GetEfifoSyslogPageSize(version);
            // A page size of 0 means the version is unknown; the check also keeps the divisions by
            // pageSize below from failing.
            if (pageSize == 0)
            {
                throw new OsmClientException($"Unknown history version {version}");
            }

            var begin = efifoBegin.Value;
            var end = efifoEnd.Value;
            // Integer division drops a trailing partial page: begin 0x1000, end 0x5800 and page
            // size 0x1000 give 0x4800 / 0x1000 = 4 pages, and the last 0x800 bytes are never read.
            var sectorsCount = (int)((end - begin) / pageSize);
            osmClient.Log.Info($"History: 0x{begin:X}-0x{end:X}, version {version}, page size {pageSize}, pages {sectorsCount}");
            osmClient.Actions.OnHistoryInfoReceived(new HistoryInfo(begin, end, begin, end, sectorsCount));

            // Page headers: mark, sequential number and its complement.
            var headers = new Dictionary<int, byte[]>();
            // Each request covers only the header of its page, and the callback maps the answer
            // back to the page index: with page size 0x1000, an answer at begin + 0x3000 is page
            // 3.
            ReadRanges(osmClient, multiPackets,
                Enumerable.Range(0, sectorsCount).Select(i => new KeyValuePair<uint, uint>(begin + (uint)i * pageSize, begin + (uint)i * pageSize + HistoryLogicalSector.HeaderSize)),
                (address, bytes) => headers[(int)((address - begin) / pageSize)] = bytes,
                "history page header");

            // A failed or wrong header answer has set the terminate flag, so the partial header
            // set is not used.
            if (osmClient.IsTerminated())
            {
                return;
            }

            var pages = new List<KeyValuePair<int, int>>();
            foreach (var header in headers)
            {
                int sequentialNumber;
                if (TryGetSequentialNumber(header.Value, out sequentialNumber))
                {
                    pages.Add(new KeyValuePair<int, int>(header.Key, sequentialNumber));
                }
            }

            // The highest sequential number is the newest page: pages 0, 1 and 2 with numbers 7, 9
            // and 8 are read in the order 1, 2, 0.
            var pagesInOrder = pages.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
            osmClient.Log.Info($"History pages written: {pagesInOrder.Count}");

            // A missing device or receive buffer size falls back to one frame per page.
            var frameSize = device?.Properties?.Hardware?.RecvBufferSize ?? pageSize;
            if (frameSize == 0)
            {
                // A frame size of 0 would never advance the frame loop below, so it also falls
                // back to the page size.
                frameSize = pageSize;
            }

            var pagesDone = 0;
            foreach (var pageIndex in pagesInOrder)
            {
                if (osmClient.IsTerminated())
                {
                    break;
                }

                var pageStart = begin + (uint)pageIndex * pageSize;
                var pageData = new byte[pageSize];
                var frames = new List<KeyValuePair<uint, uint>>();
                // A page of 0x1000 with frames of 0x600 gives [0, 0x600), [0x600, 0xC00) and
                // [0xC00, 0x1000); Math.Min clips the last frame to the page end.
                for (uint offset = 0; offset < pageSize; offset += frameSize)
                {
                    frames.Add(new KeyValuePair<uint, uint>(pageStart + offset, pageStart + Math.Min(offset + frameSize, pageSize)));
                }

                // ReadRanges only passes on answers with the exact begin and length that were
                // asked for, so the copy stays inside pageData.
                ReadRanges(osmClient, multiPackets, frames,
                    (address, bytes) => Array.Copy(bytes, 0, pageData, address - pageStart, bytes.Length),
                    $"history page {pageIndex}");

                // A page with a failed frame is neither parsed nor delivered.
                if (osmClient.IsTerminated())
                {
                    break;
                }

                var sector = new HistoryLogicalSector
                {
                    Device = device?.Type ?? DeviceType.None,
                    RawData = pageData
                };
                // A page that cannot be parsed is still delivered, with its raw data, after the
                // error is logged.
                try
                {
                    using (var stream = new MemoryStream(pageData))
                    using (var reader = new BinaryReader(stream))
                    {
                        sector.Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    osmClient.Log.Error($"History page {pageIndex} cannot be read: {ex.Message}");
                }

                pagesDone++;
                osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(pagesDone, pagesInOrder.Count));
                osmClient.Actions.Alive();

                // The receiver returns false to stop reading; older pages are then not read.
                if (!osmClient.Actions.OnHistorySectorReceived(sector))
                {
                    osmClient.Log.Info($"History page {pageIndex} rejected, reading stopped");
                    break;
                }
            }

            osmClient.Log.Info("Got history");
        }

        /// <summary>
        /// Header layout: bytes 0 to 3 hold the mark, 4 to 7 the sequential number and 8 to 11 its
        /// bitwise complement, all read in the platform byte order by BitConverter; number 5 is
        /// valid only with complement -6 (0xFFFFFFFA).
        /// </summary>
        private static bool TryGetSequentialNumber(byte[] header, out int sequentialNumber)
        {
            sequentialNumber = 0;
            // A missing or short header counts as unwritten; the out value is then 0.
            if (header == null || header.Length < HistoryLogicalSector.HeaderSize)
            {
                return false;
            }

            var mark = BitConverter.ToUInt32(header, 0);
            sequentialNumber = BitConverter.ToInt32(header, 4);
            var negated = BitConverter.ToInt32(header, 8);

            return mark == PageMark && sequentialNumber == ~negated;
        }

        /// <summary>
        /// Reads the flash ranges [begin, end) with at most multiPackets requests outstanding and
        /// hands each received range to onData.
        /// </summary>
        private void ReadRanges(OsmCommandClientOperationInterface osmClient, int multiPackets, IEnumerable<KeyValuePair<uint, uint>> ranges,
            Action<uint, byte[]> onData, string itemName)
        {
            // Both counters are shared with the success callbacks; their difference is the number
            // of requests still waiting for an answer.
            var sendCommands = 0;
            var commandsGot = 0;

            // Clears the client's pool of answers still being waited for before this batch starts.
            osmClient.ClearCommandAnswerWaitingPool();

            foreach (var range in ranges)
            {
                if (osmClient.IsTerminated())
                {
                    break;
                }

                // While multiPackets requests are outstanding, responses are polled; success
                // callbacks raise commandsGot, and an error sets terminate, which also ends the
                // wait.
                while (sendCommands - commandsGot >= multiPackets && !osmClient.IsTerminated())
                {
                    // Wait until at least one outstanding request is processed.
                    Thread.Sleep(10);
                    osmClient.ProcessResponses();
                }

                var command = osmClient.CommandBuilder.GetHistoryData((int)range.Key, (int)range.Value);
                osmClient.Log.Info($"Query for {itemName} (0x{range.Key:X}-0x{range.Value:X}): " + command.ToXML());

                var actions = new OsmResponseActions
                {
                    Data = range,
                    OnSuccess = (msg, data) =>
                    {
                        // Data carries the requested range, so each callback checks its answer
                        // against its own request.
                        var requested = (KeyValuePair<uint, uint>)data;
                        var pack = msg.GetAnyCommandResult();
                        // Any answer that does not start at the requested address with exactly the
                        // requested length terminates the whole read.
                        if (pack.bytes != null && pack.iBegin == requested.Key && pack.bytes.Length == requested.Value - requested.Key)
                        {
                            onData(pack.iBegin, pack.bytes);
                        }
                        else
                        {
                            osmClient.Log.Error($"Wrong answer for {itemName} (0x{requested.Key:X}): " + msg.ToXML());
                            osmClient.SetTerminate();
                        }
                        // Counted for wrong answers too, so the waiting loop gets its slot back.
                        commandsGot = commandsGot + 1;
                        osmClient.Actions.Alive();
                    },
                    OnError = (msg, data) =>
                    {
                        osmClient.Log.Error($"Error getting {itemName}: " + msg.ErrorMessage);
                        osmClient.SetTerminate();
                    }
                };

                osmClient.SendCommandAsync(command, actions);
                ++sendCommands;
                // Polls once right after sending so that answers which have already come in are
                // handled.
                osmClient.ProcessResponses();
            }

            // Reached after a termination break as well, before Run looks at the collected data.
            osmClient.WaitForAllProcessed();
        }
    }
}
