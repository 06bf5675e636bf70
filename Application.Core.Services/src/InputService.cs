/*
 * Works out which input line numbers are free and how many of each input kind can still be added
 * to the device held in the shared data context. A line counts as used if it belongs to a wired
 * input or a wireless input, or equals a wireless output's device number. Wired candidates also
 * skip smart-device input lines. Each call re-reads the context, and the line queries return lazy
 * LINQ sequences that are evaluated only when enumerated. The max-count methods subtract the zones
 * already taken from the device's Zones count, and some also cap the result at a per-kind limit.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Resources;

namespace Application.Core.Services {
    public class  InputService : IInputService {
        private readonly IDataContext _context;
        private readonly IWirelessDeviceService _wirelessDeviceService;

        public InputService(IDataContext context,IWirelessDeviceService wirelessDeviceService)
        {
            _context = context;
            _wirelessDeviceService = wirelessDeviceService;
        }

        /// <summary>
        /// Rebuilt on every read. Because wireless outputs add their device Number, an output
        /// blocks the input line with the same number.
        /// </summary>
        private List<uint> InputsIdsUsedCombined
            => _context.ObservableDevice.WiredInputs.Select(e => (uint) e.Id)
                .Concat(_context.ObservableDevice.WirelessInputs.Select(e => (uint) e.Id))
                .Concat(_context.ObservableDevice.WirelessOutputs.Select(e => e.WirelessDevice.Number))
                .ToList();

        /// <summary>
        /// Candidates run from 0 up to WiredInputs − 1 in ascending order, so the first free line
        /// is the lowest. Example: with 4 wired lines and ids 0 and 2 in use, the result is 1, 3.
        /// </summary>
        public IEnumerable<short> GetAvailableWiredLines() {
            return Enumerable.Range(0, _context.ObservableDevice.Counts.WiredInputs)
                    .Except(InputsIdsUsedCombined.Select(i => (int)i))
                    .Except(_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Select(el=>el.LineIn))
                .Select(i => (short) i);
        }

        public IEnumerable<uint> GetAvailableWirelessLines() {
            // Lines above the wired range are tried first in ascending order, then wired-range
            // numbers in descending order. Example: with 4 wired and 3 wireless lines, the order
            // is 4, 5, 6, 3, 2, 1, 0, minus the used ids.
            return Enumerable.Range(_context.ObservableDevice.Counts.WiredInputs, _context.ObservableDevice.Counts.WirelessInputs)
                .Concat(Enumerable.Range(0, _context.ObservableDevice.Counts.WiredInputs).Reverse())
                .Except(InputsIdsUsedCombined.Select(i => (int)i))
                .Select(i => (uint) i);
        }

        public short GetAvailableWiredLineId() {
            var idCollection = GetAvailableWiredLines();

            // Any and First each enumerate the lazy query again, so the used-id list is rebuilt
            // twice.
            if (idCollection.Any()) {
                return idCollection.First();
            }

            // Also thrown when the device's wired line count is zero.
            throw new System.MissingFieldException(Resource.AllZonesAreOccupied);
        }

        public uint GetAvailableWirelessLineId() {
            var idCollection = GetAvailableWirelessLines();

            if (idCollection.Any()) {
                return idCollection.First();
            }

            throw new System.MissingFieldException(Resource.AllZonesAreOccupied);
        }

        public bool IsAvailableWirelessLine() {
            return GetAvailableWirelessLines().Any();
        }

        /// <summary>
        /// Starts from the wired line count. Each input below id 8 in AntimaskingAbsoluteNc mode
        /// adds one to result if input id + 8 is also in that mode; otherwise it adds one to
        /// challenge. Wireless inputs whose id falls inside the wired range are then subtracted.
        /// Example: with 16 lines, 3 and 11 both antimasking, 5 antimasking alone, and two wireless
        /// inputs below 16, the result is 17 − 2 + 1 = 16.
        /// </summary>
        public int GetMaxCountWired() {
            var result = _context.ObservableDevice.Counts.WiredInputs;

            var challenge = 0;
            foreach (var wiredInput in _context.ObservableDevice.WiredInputs) {
                if (wiredInput.Id < 8
                    && wiredInput.Mode == InputMode.AntimaskingAbsoluteNc) {
                    if (_context.ObservableDevice.WiredInputs.Any(wi => wi.Id == wiredInput.Id + 8
                                                   && wi.Mode == InputMode
                                                       .AntimaskingAbsoluteNc))
                        result++;
                    else
                        challenge++;
                }
            }

            var wiredInDetCount = _context.ObservableDevice.WirelessInputs.Count(e=>e.Id < _context.ObservableDevice.Counts.WiredInputs);
            result = (result - wiredInDetCount) + challenge;

            return result;
        }

        /// <summary>
        /// Wireless outputs count against zones only when sirens use zones. Non-detector wireless
        /// inputs and Pircam detectors are also subtracted. There is no per-kind cap, so the result
        /// can go negative when more zones are in use than exist.
        /// </summary>
        public int GetMaxCountDetectors() =>
            _context.ObservableDevice.Counts.Zones -
            _context.ObservableDevice.WiredInputs.Count -
            (_context.ObservableDevice.Support.WirelessSirenWithZones
                ? _context.ObservableDevice.WirelessOutputs.Count
                : 0) -
            _context.ObservableDevice.WirelessInputs.Count(e => !_wirelessDeviceService.IsDetector(e.WirelessDevice)) -
            _context.ObservableDevice.WirelessInputs.Count(e => _wirelessDeviceService.IsDetectorPircam(e.WirelessDevice));

        /// <summary>
        /// Capped at the Pircam limit. Here every wireless output is subtracted from the remaining
        /// zones, whatever the siren setting.
        /// </summary>
        public int GetMaxCountDetectorsPircam() =>
            System.Math.Min(_context.ObservableDevice.Counts.WirelessInputsDetectorsPircam,
                _context.ObservableDevice.Counts.Zones - _context.ObservableDevice.WiredInputs.Count -
                _context.ObservableDevice.WirelessInputs.Count(e => !_wirelessDeviceService.IsDetectorPircam(e.WirelessDevice)) -
                _context.ObservableDevice.WirelessOutputs.Count);

        public int GetMaxCountKeypads() =>
            System.Math.Min(_context.ObservableDevice.Counts.WirelessKeypads,
                _context.ObservableDevice.Counts.Zones - _context.ObservableDevice.WiredInputs.Count -
                _context.ObservableDevice.WirelessInputs.Count(e => !_wirelessDeviceService.IsKeypad(e.WirelessDevice)) -
                _context.ObservableDevice.WirelessOutputs.Count);

        /// <summary>
        /// Without WirelessSirenWithZones, only the output limit applies.
        /// </summary>
        public int GetMaxCountSirens() {
            var result = _context.ObservableDevice.Counts.WirelessOutputs;

            if (_context.ObservableDevice.Support.WirelessSirenWithZones) {
                var remaining = _context.ObservableDevice.Counts.Zones - _context.ObservableDevice.WiredInputs.Count -
                                _context.ObservableDevice.WirelessInputs.Count();

                result = System.Math.Min(result, remaining);
            }

            return result;
        }

        public int GetCurrentCountWired() => _context.ObservableDevice.WiredInputs.Count;

        /// <summary>
        /// Detectors cover three device types. Pircam motion detectors are counted separately
        /// below.
        /// </summary>
        public int GetCurrentCountDetectors() => _context.ObservableDevice.WirelessInputs.Count(c =>
            c.WirelessDevice.Type == WirelessDeviceType.MagneticContact ||
            c.WirelessDevice.Type == WirelessDeviceType.MotionDetector ||
            c.WirelessDevice.Type == WirelessDeviceType.Detector);

        public int GetCurrentCountKeypads() => _context.ObservableDevice.WirelessInputs.Count(c =>
            c.WirelessDevice.Type == WirelessDeviceType.Keypad);

        public int GetCurrentCountSirens() => _context.ObservableDevice.WirelessOutputs.Count(c =>
            c.WirelessDevice.Type == WirelessDeviceType.Siren);

        public int GetCurrentCountDetectorsPircam() => _context.ObservableDevice.WirelessInputs.Count(c =>
            c.WirelessDevice.Type == WirelessDeviceType.MotionDetectorPircam);
    }
}
