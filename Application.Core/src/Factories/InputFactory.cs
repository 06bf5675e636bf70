/*
 * Creates the zone records a panel configuration holds, either fresh from an id or a wireless
 * device, or as a copy of an existing record read through its interface. Every method is static
 * and keeps no state, so calls may come in any order. Fresh wired zones take the caller's id,
 * while wireless zones and keypads take theirs from the device number. The TALROLOR and wireless
 * defaults both derive their delay from TalrolorInputDelay.Default through
 * Converters.TenMilisecondsToSeconds, so changing either one moves both.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Factories
{
    /// <summary>
    /// Builds the default and copied input records for wired TALROLOR zones, wired transmitter zones,
    /// wireless zones and wireless keypads. Copy overloads give the new record its own partition
    /// map, section list and name, so edits to the copy do not reach the source.
    /// </summary>
    public static class InputFactory
    {
        /// <summary>
        /// Default TALROLOR wired zone: no name, NO mode, instantaneous response, sensitivity
        /// 250, no partitions, and every interlocking and arming flag left at its default.
        /// </summary>
        public static TalrolorWiredInput GetTalrolorWiredInput(short id)
        {
            // SnapLSections is not assigned, so a fresh zone holds whatever the type itself starts
            // that list with, while the copy overload below always builds a new list.
            return new TalrolorWiredInput {
                Id = id,
                Name = string.Empty,
                Mode = InputMode.NO,
                ResponseType = InputResponseType.Instant,
                IsInterlocking = default,
                InterlockingDisruptions = default,
                IsInterlockingPermanent = default,
                IsInterlockingAfterTimeForExit = default,
                Sensitivity = 250,
                Delay = (uint)Converters.TenMilisecondsToSeconds(TalrolorInputDelay.Default),
                IsAlarmAfterTimeForExit = default,
                IsIgnoreDuringArming = default,
                IsChime = default,
                Partitions = new Dictionary<short, bool>()
            };
        }

        /// <summary>
        /// Copies every field of a TALROLOR input. Partitions get a new dictionary and each section
        /// value is cloned, so the copy does not share these collections with the source.
        /// </summary>
        public static TalrolorWiredInput GetTalrolorWiredInput(ITalrolorInput input)
        {
            // The 'as' cast turns any clone that is not a SectionValue into a null entry instead
            // of throwing. Copying the dictionary is enough for partitions because its values are
            // bools, so flipping one on the copy cannot show through the source.
            return new TalrolorWiredInput {
                Delay = input.Delay,
                Id = input.Id,
                InterlockingDisruptions = input.InterlockingDisruptions,
                IsAlarmAfterTimeForExit = input.IsAlarmAfterTimeForExit,
                IsChime = input.IsChime,
                IsIgnoreDuringArming = input.IsIgnoreDuringArming,
                IsInterlocking = input.IsInterlocking,
                IsInterlockingAfterTimeForExit = input.IsInterlockingAfterTimeForExit,
                IsInterlockingPermanent = input.IsInterlockingPermanent,
                Mode = input.Mode,
                Name = input.Name.StringClone(),
                ResponseType = input.ResponseType,
                Sensitivity = input.Sensitivity,
                Partitions = new Dictionary<short, bool>(input.Partitions),
                SnapLSections = input.SnapLSections.Select(e => e.Clone() as Domain.Snap.Packets.SectionValue).ToList()
            };
        }

        /// <summary>
        /// Default transmitter wired zone: NO mode and sensitivity 400, against 250 for a
        /// TALROLOR zone. Response type and lock state keep the type's own defaults.
        /// </summary>
        public static TransmitterWiredInput GetTransmitterWiredInput(short id)
        {
            return new TransmitterWiredInput {
                Id = id,
                Name = string.Empty,
                Mode = InputMode.NO,
                Sensitivity = 400,
                Partitions = new Dictionary<short, bool>()
            };
        }

        /// <summary>
        /// Copies id, mode, name, sensitivity, response type, lock state and partitions; unlike the
        /// TALROLOR copy, no section list is carried over.
        /// </summary>
        public static TransmitterWiredInput GetTransmitterWiredInput(ITransmitterWiredInput input)
        {
            return new TransmitterWiredInput {
                Id = input.Id,
                Mode = input.Mode,
                Name = input.Name.StringClone(),
                Sensitivity = input.Sensitivity,
                ResponseType = input.ResponseType,
                IsLocked = input.IsLocked,
                Partitions = new Dictionary<short, bool>(input.Partitions)
            };
        }

        /// <summary>
        /// Builds a fresh wireless zone around the given device, reading three detector settings
        /// from whichever capability interfaces the device implements.
        /// </summary>
        public static WirelessInput GetWirelessInput(Domain.WirelessDevices.WirelessDevice wirelessDevice)
        {
            // Fallbacks for a device lacking a capability: LED signalling off, frequent alarms off
            // and external wired detector -1, the same values the keypad factory writes.
            var signalAlarmWithLED = false;
            var veryFrequentAlarms = false;
            var externalWiredDetector = -1;
            // The three checks are independent, so a device implementing several interfaces
            // supplies every matching value; the 'as' after a passing 'is' cannot yield null here.
            if (wirelessDevice is Domain.WirelessDevices.IDetectorWithLED)
            {
                var detector = wirelessDevice as Domain.WirelessDevices.IDetectorWithLED;
                signalAlarmWithLED = detector.SignalAlarmWithLED;
            }

            if (wirelessDevice is Domain.WirelessDevices.IDetectorWithFrequentAlarms)
            {
                var detector = wirelessDevice as Domain.WirelessDevices.IDetectorWithFrequentAlarms;
                veryFrequentAlarms = detector.VeryFrequentAlarms;
            }

            if (wirelessDevice is Domain.WirelessDevices.IDetectorWithExternalWired)
            {
                var detector = wirelessDevice as Domain.WirelessDevices.IDetectorWithExternalWired;
                externalWiredDetector = detector.ExternalWiredDetector;
            }

            // The id is the device number cast to short. The device object is stored as given, not
            // cloned, so the zone and the caller share it. Sensitivity is 0 here, against 250 for
            // a TALROLOR zone.
            return new WirelessInput {
                WirelessDevice = wirelessDevice,
                Id = (short)wirelessDevice.Number,
                Name = string.Empty,
                Mode = InputMode.Wireless,
                ResponseType = InputResponseType.Instant,
                IsInterlocking = default,
                InterlockingDisruptions = default,
                IsInterlockingPermanent = default,
                IsInterlockingAfterTimeForExit = default,
                Sensitivity = 0,
                Delay = (uint)Converters.TenMilisecondsToSeconds(TalrolorInputDelay.Default),
                IsAlarmAfterTimeForExit = default,
                IsIgnoreDuringArming = default,
                IsChime = default,
                SignalAlarmWithLED = signalAlarmWithLED,
                VeryFrequentAlarms = veryFrequentAlarms,
                ExternalWiredDetector = externalWiredDetector,
                Partitions = new Dictionary<short, bool>()
            };
        }

        /// <summary>
        /// Unlike a wireless zone, a fresh keypad ignores the device's capability interfaces,
        /// always writing LED off, frequent alarms off and external wired detector -1, and its
        /// delay is 0 rather than the TALROLOR default. The device is stored by reference.
        /// </summary>
        public static WirelessKeypad GetWirelessKeypad(Domain.WirelessDevices.WirelessDevice wirelessDevice)
        {
            return new WirelessKeypad {
                WirelessDevice = wirelessDevice,
                Id = (short)wirelessDevice.Number,
                Name = string.Empty,
                Mode = InputMode.Wireless,
                ResponseType = InputResponseType.Instant,
                IsInterlocking = default,
                InterlockingDisruptions = default,
                IsInterlockingPermanent = default,
                IsInterlockingAfterTimeForExit = default,
                Sensitivity = 0,
                Delay = 0,
                IsAlarmAfterTimeForExit = default,
                IsIgnoreDuringArming = default,
                IsChime = default,
                Partitions = new Dictionary<short, bool>(),
                SignalAlarmWithLED = false,
                VeryFrequentAlarms = false,
                ExternalWiredDetector = -1
            };
        }

        /// <summary>
        /// Turns any wireless input into a keypad, keeping only the device, name, partitions and
        /// section list, each copied or cloned, and resetting every behaviour setting to keypad
        /// defaults. The id comes from the device number, not input.Id, and VeryFrequentAlarms is
        /// left unassigned. Example: a zone with Delay 5 yields a keypad with Delay 0 and
        /// instantaneous response.
        /// </summary>
        public static WirelessKeypad GetWirelessKeypad(IWirelessInput input)
        {
            return new WirelessKeypad {
                WirelessDevice = input.WirelessDevice.Clone() as Domain.WirelessDevices.WirelessDevice,
                Id = (short)input.WirelessDevice.Number,
                Name = input.Name.StringClone(),
                Mode = InputMode.Wireless,
                ResponseType = InputResponseType.Instant,
                IsInterlocking = default,
                InterlockingDisruptions = default,
                IsInterlockingPermanent = default,
                IsInterlockingAfterTimeForExit = default,
                Sensitivity = 0,
                Delay = 0,
                IsAlarmAfterTimeForExit = default,
                IsIgnoreDuringArming = default,
                IsChime = default,
                Partitions = new Dictionary<short, bool>(input.Partitions),
                SignalAlarmWithLED = false,
                ExternalWiredDetector = -1,
                SnapLSections = input.SnapLSections.Select(e => e.Clone() as Domain.Snap.Packets.SectionValue).ToList()
            };
        }

        /// <summary>
        /// Full copy of a wireless zone that keeps input.Id and every flag. The device is cloned,
        /// and 'as' turns a clone that is not a WirelessDevice into a null device rather than an
        /// error.
        /// </summary>
        public static WirelessInput GetWirelessInput(IWirelessInput input)
        {
            return new WirelessInput {
                Delay = input.Delay,
                Id = input.Id,
                InterlockingDisruptions = input.InterlockingDisruptions,
                IsAlarmAfterTimeForExit = input.IsAlarmAfterTimeForExit,
                IsChime = input.IsChime,
                IsIgnoreDuringArming = input.IsIgnoreDuringArming,
                IsInterlocking = input.IsInterlocking,
                IsInterlockingAfterTimeForExit = input.IsInterlockingAfterTimeForExit,
                IsInterlockingPermanent = input.IsInterlockingPermanent,
                Mode = input.Mode,
                Name = input.Name.StringClone(),
                ResponseType = input.ResponseType,
                Sensitivity = input.Sensitivity,
                WirelessDevice = input.WirelessDevice.Clone() as Domain.WirelessDevices.WirelessDevice,
                Partitions = new Dictionary<short, bool>(input.Partitions),
                SignalAlarmWithLED = input.SignalAlarmWithLED,
                VeryFrequentAlarms = input.VeryFrequentAlarms,
                ExternalWiredDetector = input.ExternalWiredDetector,
                SnapLSections = input.SnapLSections.Select(e => e.Clone() as Domain.Snap.Packets.SectionValue).ToList()
            };
        }
    }
}
