/*
 * Maps named time choices to TimeValue durations and back. TimeValues is the one table from each
 * TimeElement to a unit and an amount. The lists below pick subsets of its keys, in ascending
 * order with CUSTOM last where present, as the choices for single settings. GetTimeElement finds
 * the key that holds an exact duration, or UNKNOWN when none does. GetNearestTimeElement walks one
 * of the ordered lists and snaps a duration to the closest choice in it. Every member is static,
 * so each caller shares the same table and lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace Application.Core.Factories
{
   using Application.Core.Models;

   /// <summary>
   ///    Class allows to parse element and value of time.
   /// </summary>
   public static class TimeElementFactory
   {
      /// <summary>
      /// Source of every duration used below. Mixed durations are stored in the smaller unit as
      /// whole numbers, for example SEC_1_MS_500 as 1500 ms and MIN_2_SEC_30 as 150 s. Many keys
      /// (INACTIVE, CUSTOM, IMMEDIATELY and the ALWAYS variants) all map to zero ms. A reverse
      /// lookup of zero can therefore only give one of them: whichever the dictionary enumerates
      /// first. Keys left out of this table are skipped by GetNearestTimeElement and are never
      /// returned by GetTimeElement.
      /// </summary>
      public static readonly Dictionary<TimeElement, TimeValue> TimeValues =
         new Dictionary<TimeElement, TimeValue>
         {
            {TimeElement.INACTIVE, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Alarm, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_AlarmAndChirp, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_ArmedStatus, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_CommunicationLoss, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_GsmJammingIndicator, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_PowerSupplyFault, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.NODISABLE, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.MEMORY, new TimeValue(TimeValue.TimeType.SEC, 1000000)},
            {TimeElement.CUSTOM, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.MS_50, new TimeValue(TimeValue.TimeType.MS, 50)},
            {TimeElement.MS_100, new TimeValue(TimeValue.TimeType.MS, 100)},
            {TimeElement.MS_200, new TimeValue(TimeValue.TimeType.MS, 200)},
            {TimeElement.MS_250, new TimeValue(TimeValue.TimeType.MS, 250)},
            {TimeElement.MS_300, new TimeValue(TimeValue.TimeType.MS, 300)},
            {TimeElement.MS_350, new TimeValue(TimeValue.TimeType.MS, 350)},
            {TimeElement.MS_400, new TimeValue(TimeValue.TimeType.MS, 400)},
            {TimeElement.MS_500, new TimeValue(TimeValue.TimeType.MS, 500)},
            {TimeElement.MS_750, new TimeValue(TimeValue.TimeType.MS, 750)},
            {TimeElement.SEC_1, new TimeValue(TimeValue.TimeType.SEC, 1)},
            {TimeElement.SEC_1_MS_500, new TimeValue(TimeValue.TimeType.MS, 1500)},
            {TimeElement.SEC_2, new TimeValue(TimeValue.TimeType.SEC, 2)},
            {TimeElement.SEC_3, new TimeValue(TimeValue.TimeType.SEC, 3)},
            {TimeElement.SEC_5, new TimeValue(TimeValue.TimeType.SEC, 5)},
            {TimeElement.SEC_7, new TimeValue(TimeValue.TimeType.SEC, 7)},
            {TimeElement.SEC_10, new TimeValue(TimeValue.TimeType.SEC, 10)},
            {TimeElement.SEC_15, new TimeValue(TimeValue.TimeType.SEC, 15)},
            {TimeElement.SEC_20, new TimeValue(TimeValue.TimeType.SEC, 20)},
            {TimeElement.SEC_30, new TimeValue(TimeValue.TimeType.SEC, 30)},
            {TimeElement.SEC_45, new TimeValue(TimeValue.TimeType.SEC, 45)},
            {TimeElement.MIN_1, new TimeValue(TimeValue.TimeType.MIN, 1)},
            {TimeElement.MIN_1_SEC_10, new TimeValue(TimeValue.TimeType.SEC, 70)},
            {TimeElement.MIN_1_SEC_30, new TimeValue(TimeValue.TimeType.SEC, 90)},
            {TimeElement.MIN_2, new TimeValue(TimeValue.TimeType.MIN, 2)},
            {TimeElement.MIN_2_SEC_30, new TimeValue(TimeValue.TimeType.SEC, 150)},
            {TimeElement.MIN_3, new TimeValue(TimeValue.TimeType.MIN, 3)},
            {TimeElement.MIN_4, new TimeValue(TimeValue.TimeType.MIN, 4)},
            {TimeElement.MIN_5, new TimeValue(TimeValue.TimeType.MIN, 5)},
            {TimeElement.MIN_10, new TimeValue(TimeValue.TimeType.MIN, 10)},
            {TimeElement.MIN_15, new TimeValue(TimeValue.TimeType.MIN, 15)},
            {TimeElement.MIN_20, new TimeValue(TimeValue.TimeType.MIN, 20)},
            {TimeElement.MIN_30, new TimeValue(TimeValue.TimeType.MIN, 30)},
            {TimeElement.MIN_45, new TimeValue(TimeValue.TimeType.MIN, 45)},
            {TimeElement.HOUR_1, new TimeValue(TimeValue.TimeType.HOUR, 1)},
            {TimeElement.HOUR_1_MIN_30, new TimeValue(TimeValue.TimeType.MIN, 90)},
            {TimeElement.HOUR_2, new TimeValue(TimeValue.TimeType.HOUR, 2)},
            {TimeElement.HOUR_3, new TimeValue(TimeValue.TimeType.HOUR, 3)},
            {TimeElement.HOUR_4, new TimeValue(TimeValue.TimeType.HOUR, 4)},
            {TimeElement.HOUR_5, new TimeValue(TimeValue.TimeType.HOUR, 5)},
            {TimeElement.HOUR_6, new TimeValue(TimeValue.TimeType.HOUR, 6)},
            {TimeElement.HOUR_7, new TimeValue(TimeValue.TimeType.HOUR, 7)},
            {TimeElement.HOUR_8, new TimeValue(TimeValue.TimeType.HOUR, 8)},
            {TimeElement.HOUR_10, new TimeValue(TimeValue.TimeType.HOUR, 10)},
            {TimeElement.HOUR_12, new TimeValue(TimeValue.TimeType.HOUR, 12)},
            {TimeElement.HOUR_15, new TimeValue(TimeValue.TimeType.HOUR, 15)},
            {TimeElement.HOUR_16, new TimeValue(TimeValue.TimeType.HOUR, 16)},
            {TimeElement.HOUR_18, new TimeValue(TimeValue.TimeType.HOUR, 18)},
            {TimeElement.HOUR_23, new TimeValue(TimeValue.TimeType.HOUR, 23)},
            {TimeElement.HOUR_24, new TimeValue(TimeValue.TimeType.HOUR, 24)},
            {TimeElement.DAY_1, new TimeValue(TimeValue.TimeType.DAY, 1)},
            {TimeElement.DAY_2, new TimeValue(TimeValue.TimeType.DAY, 2)},
            {TimeElement.DAY_3, new TimeValue(TimeValue.TimeType.DAY, 3)},
            {TimeElement.DAY_4, new TimeValue(TimeValue.TimeType.DAY, 4)},
            {TimeElement.DAY_5, new TimeValue(TimeValue.TimeType.DAY, 5)},
            {TimeElement.DAY_6, new TimeValue(TimeValue.TimeType.DAY, 6)},
            {TimeElement.DAY_7, new TimeValue(TimeValue.TimeType.DAY, 7)},
            {TimeElement.ALWAYS_Disarm, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Fault, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Fire, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Suspend, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Alert, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Warning, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_Evacuate, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.ALWAYS_MultipleEvacuate, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.IMMEDIATELY, new TimeValue(TimeValue.TimeType.MS, 0)},
            {TimeElement.MS_20, new TimeValue(TimeValue.TimeType.MS, 20)},
            {TimeElement.MS_600, new TimeValue(TimeValue.TimeType.MS, 600)},
            {TimeElement.MS_700, new TimeValue(TimeValue.TimeType.MS, 700)},
            {TimeElement.SEC_4, new TimeValue(TimeValue.TimeType.SEC, 4)},
            {TimeElement.SEC_6, new TimeValue(TimeValue.TimeType.SEC, 6)},
            {TimeElement.SEC_8, new TimeValue(TimeValue.TimeType.SEC, 8)},
            {TimeElement.SEC_9, new TimeValue(TimeValue.TimeType.SEC, 9)},
            {TimeElement.SEC_11, new TimeValue(TimeValue.TimeType.SEC, 11)},
            {TimeElement.SEC_12, new TimeValue(TimeValue.TimeType.SEC, 12)},
            {TimeElement.SEC_17, new TimeValue(TimeValue.TimeType.SEC, 17)},
            {TimeElement.SEC_19, new TimeValue(TimeValue.TimeType.SEC, 19)},
            {TimeElement.SEC_40, new TimeValue(TimeValue.TimeType.SEC, 40)},
            {TimeElement.SEC_50, new TimeValue(TimeValue.TimeType.SEC, 50)},
            {TimeElement.MIN_1_SEC_20, new TimeValue(TimeValue.TimeType.SEC, 80)},
            {TimeElement.MIN_1_SEC_40, new TimeValue(TimeValue.TimeType.SEC, 100)},
            {TimeElement.MIN_6, new TimeValue(TimeValue.TimeType.MIN, 6)},
            {TimeElement.MIN_7, new TimeValue(TimeValue.TimeType.MIN, 7)},
            {TimeElement.MIN_8, new TimeValue(TimeValue.TimeType.MIN, 8)},
            {TimeElement.MIN_13, new TimeValue(TimeValue.TimeType.MIN, 13)},
            {TimeElement.MIN_25, new TimeValue(TimeValue.TimeType.MIN, 25)},
            {TimeElement.MIN_40, new TimeValue(TimeValue.TimeType.MIN, 40)},
            {TimeElement.HOUR_9, new TimeValue(TimeValue.TimeType.HOUR, 9)},
            {TimeElement.HOUR_11, new TimeValue(TimeValue.TimeType.HOUR, 11)},
            {TimeElement.HOUR_13, new TimeValue(TimeValue.TimeType.HOUR, 13)},
            {TimeElement.HOUR_36, new TimeValue(TimeValue.TimeType.HOUR, 36)},
            {TimeElement.DAY_14, new TimeValue(TimeValue.TimeType.DAY, 14)},
            {TimeElement.DAY_28, new TimeValue(TimeValue.TimeType.DAY, 28)}
         };

      /// <summary>
      /// Watchdog choices from one minute to four hours, ascending. There is no CUSTOM entry, so a
      /// duration past HOUR_4 snaps to HOUR_4 through the final keys.Last() in
      /// GetNearestTimeElement.
      /// </summary>
      public static ICollection<TimeElement> WatchdogElements = new List<TimeElement>
      {
         TimeElement.MIN_1,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_4,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.MIN_30,
         TimeElement.MIN_45,
         TimeElement.HOUR_1,
         TimeElement.HOUR_1_MIN_30,
         TimeElement.HOUR_2,
         TimeElement.HOUR_3,
         TimeElement.HOUR_4
      };

      /// <summary>
      /// Ascending choices that end in CUSTOM. CUSTOM maps to zero ms, so in GetNearestTimeElement
      /// a duration greater than MIN_20 never meets a larger entry and falls through to
      /// keys.Last(), which is CUSTOM.
      /// </summary>
      public static ICollection<TimeElement> SubsequentConnectionsIntervalCellularElements = new List<TimeElement>
      {
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// Holds the same entries as TestEventsPeriodEthernetElements. The two are separate list
      /// instances, so a change to one does not reach the other.
      /// </summary>
      public static ICollection<TimeElement> TestEventsPeriodCellularElements = new List<TimeElement>
      {
         TimeElement.SEC_20,
         TimeElement.SEC_30,
         TimeElement.SEC_45,
         TimeElement.MIN_1,
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.MIN_30,
         TimeElement.HOUR_1,
         TimeElement.HOUR_1_MIN_30,
         TimeElement.HOUR_2,
         TimeElement.HOUR_4,
         TimeElement.HOUR_8,
         TimeElement.HOUR_10,
         TimeElement.HOUR_12,
         TimeElement.HOUR_15,
         TimeElement.HOUR_16,
         TimeElement.HOUR_18,
         TimeElement.DAY_1,
         TimeElement.DAY_2,
         TimeElement.DAY_3,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// Holds the same entries as the cellular interval list. Like every list here it is a public
      /// mutable field, so an Add or Remove by any caller changes the choices that everyone sees.
      /// </summary>
      public static ICollection<TimeElement> SubsequentConnectionsIntervalEthernetElements = new List<TimeElement>
      {
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// Ascending from 20 seconds to 3 days. A duration past DAY_3 resolves to CUSTOM through the
      /// final keys.Last().
      /// </summary>
      public static ICollection<TimeElement> TestEventsPeriodEthernetElements = new List<TimeElement>
      {
         TimeElement.SEC_20,
         TimeElement.SEC_30,
         TimeElement.SEC_45,
         TimeElement.MIN_1,
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.MIN_30,
         TimeElement.HOUR_1,
         TimeElement.HOUR_1_MIN_30,
         TimeElement.HOUR_2,
         TimeElement.HOUR_4,
         TimeElement.HOUR_8,
         TimeElement.HOUR_10,
         TimeElement.HOUR_12,
         TimeElement.HOUR_15,
         TimeElement.HOUR_16,
         TimeElement.HOUR_18,
         TimeElement.DAY_1,
         TimeElement.DAY_2,
         TimeElement.DAY_3,
         TimeElement.CUSTOM
      };


      /// <summary>
      /// Signal durations from 50 ms to 90 s, ascending, then CUSTOM.
      /// </summary>
      public static ICollection<TimeElement> SignalTimeElements = new List<TimeElement>
      {
         TimeElement.MS_50,
         TimeElement.MS_100,
         TimeElement.MS_250,
         TimeElement.MS_300,
         TimeElement.MS_350,
         TimeElement.MS_400,
         TimeElement.MS_500,
         TimeElement.MS_750,
         TimeElement.SEC_1,
         TimeElement.SEC_2,
         TimeElement.SEC_5,
         TimeElement.SEC_10,
         TimeElement.SEC_15,
         TimeElement.SEC_20,
         TimeElement.SEC_30,
         TimeElement.SEC_45,
         TimeElement.MIN_1,
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// INACTIVE comes first and maps to zero, the same value as InfiniteTime. A stored zero
      /// therefore matches it exactly before any larger entry is reached.
      /// </summary>
      public static ICollection<TimeElement> BackupServerDisconnectTimeElements = new List<TimeElement>
      {
         TimeElement.INACTIVE,
         TimeElement.SEC_15,
         TimeElement.SEC_20,
         TimeElement.SEC_30,
         TimeElement.SEC_45,
         TimeElement.MIN_1,
         TimeElement.MIN_1_SEC_10,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_4,
         TimeElement.MIN_5,
         TimeElement.MIN_10,
         TimeElement.MIN_15,
         TimeElement.MIN_20,
         TimeElement.MIN_30,
         TimeElement.MIN_45,
         TimeElement.HOUR_1,
         TimeElement.HOUR_2,
         TimeElement.HOUR_4,
         TimeElement.HOUR_6,
         TimeElement.HOUR_12,
         TimeElement.HOUR_24,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// Delay choices from 1 second to 15 minutes, ascending, then CUSTOM. A duration below SEC_1
      /// gives SEC_1, because the first greater entry is compared against itself as previous.
      /// </summary>
      public static ICollection<TimeElement> DeviceDelayTimeElements = new List<TimeElement>
      {
         TimeElement.SEC_1,
         TimeElement.SEC_5,
         TimeElement.SEC_7,
         TimeElement.SEC_10,
         TimeElement.SEC_15,
         TimeElement.SEC_20,
         TimeElement.SEC_30,
         TimeElement.SEC_45,
         TimeElement.MIN_1,
         TimeElement.MIN_1_SEC_30,
         TimeElement.MIN_2,
         TimeElement.MIN_3,
         TimeElement.MIN_5,
         TimeElement.MIN_15,
         TimeElement.CUSTOM
      };

      /// <summary>
      /// Shown for a stored zero where zero means the time never runs out (e.g. never disconnect
      /// from the backup server); it maps to zero milliseconds.
      /// </summary>
      public static readonly TimeElement InfiniteTime = TimeElement.INACTIVE;

      /// <summary>
      /// Shown for a stored zero where zero means at once (e.g. no pause between connection
      /// attempts); it maps to zero milliseconds.
      /// </summary>
      public static readonly TimeElement StaticInstantValue = TimeElement.IMMEDIATELY;

      /// <summary>
      ///    Returns Time element from collection of time values;
      /// </summary>
      /// <param name="type">Time type.</param>
      /// <param name="value">Value.</param>
      /// <returns>TimeElement.</returns>
      public static TimeElement GetTimeElement(TimeValue.TimeType type, double value)
      {
         // Matching uses TimeValue's own == operator on a value built from the given unit and
         // amount. The caller must therefore describe the duration in a way that operator treats
         // as equal to the table entry.
         var searchElem = new TimeValue(type, value);
         // Scanning with Any before First avoids the InvalidOperationException that First throws
         // when nothing matches.
         if (!TimeValues.Any(e => e.Value == searchElem))
            return TimeElement.UNKNOWN;
         // Several keys share some values, zero for example. The first matching key in enumeration
         // order wins.
         return TimeValues.First(e => e.Value == searchElem).Key;
      }

      /// <summary>
      /// Compares only ValueInMS, within 0.01, so a match does not depend on which unit the table
      /// stores for a key.
      /// </summary>
      public static TimeElement GetTimeElement(TimeValue value)
      {
         if (!TimeValues.Any(e => Math.Abs(e.Value.ValueInMS - value.ValueInMS) < 0.01))
            return TimeElement.UNKNOWN;
         // With the zero-valued keys this returns whichever zero entry comes first in enumeration,
         // not a key chosen by meaning.
         return TimeValues.First(e => Math.Abs(e.Value.ValueInMS - value.ValueInMS) < 0.01).Key;
      }

      /// <summary>
      /// Returns the key in keys whose duration is closest to element. foundExact is true only on
      /// an equal match. keys must be ordered by ascending duration, because the walk stops at the
      /// first entry greater than element and compares only that entry and the one before it.
      /// Example with DeviceDelayTimeElements and 8 seconds: SEC_1, SEC_5 and SEC_7 pass into
      /// previous. SEC_10 is the first greater entry, its distance is 2 s against 1 s, so the
      /// result is SEC_7.
      /// </summary>
      public static TimeElement GetNearestTimeElement(IEnumerable<TimeElement> keys, TimeValue element,
         out bool foundExact)
      {
         // Stays false on every path except the exact match below, including the fall-through to
         // keys.Last().
         foundExact = false;
         // Seeds previous so that a first key already greater than element is compared against
         // itself and returned. An empty keys makes First throw InvalidOperationException.
         var previous = keys.First();

         // keys is enumerated up to three times (First, this loop, Last), so a lazily built
         // sequence is evaluated again each time.
         foreach (var i in keys)
         {
            // Keys missing from TimeValues, such as UNKNOWN, are skipped and never become
            // previous.
            if (!TimeValues.ContainsKey(i))
               continue;
            // Equality goes through TimeValue's == operator, not through the 0.01 ms tolerance
            // that GetTimeElement(TimeValue) uses.
            if (TimeValues[i] == element)
            {
               foundExact = true;
               return i;
            }

            // This is the first listed entry above element, so element lies between previous and
            // this entry.
            if (TimeValues[i] > element)
            {
               // Both distances are taken in ValueInMS, so entries stored in different units can
               // be compared.
               var next = Math.Abs(TimeValues[i].ValueInMS - element.ValueInMS);
               var prev = Math.Abs(TimeValues[previous].ValueInMS - element.ValueInMS);
               // Strict less-than sends a tie to the smaller entry. With SEC_7 and SEC_10 and 8.5
               // seconds, both distances are 1.5 s and SEC_7 is returned.
               return next < prev ? i : previous;
            }

            // Only entries at or below element that exist in TimeValues get here, so previous
            // tracks the largest of them seen so far.
            previous = i;
         }

         // Reached when no listed entry is greater than element. For lists ending in CUSTOM, which
         // maps to zero, this returns CUSTOM rather than the largest real duration.
         return keys.Last();
      }

      /// <summary>
      /// Convenience form for callers that do not need to know whether the match was exact.
      /// </summary>
      public static TimeElement GetNearestTimeElement(IEnumerable<TimeElement> keys, TimeValue.TimeType type,
         double value)
      {
         // The discard drops the foundExact flag from the full overload.
         return GetNearestTimeElement(keys, type, value, out _);
      }

      /// <summary>
      /// Builds a TimeValue from the unit and amount, then defers to the TimeValue overload, so all
      /// three overloads share one search.
      /// </summary>
      public static TimeElement GetNearestTimeElement(IEnumerable<TimeElement> keys, TimeValue.TimeType type,
         double value, out bool foundExact)
      {
         // The unit only matters through how TimeValue's comparison operators and ValueInMS treat
         // it. For example, 90 in SEC and 1.5 in MIN reach the same search.
         var element = new TimeValue(type, value);
         return GetNearestTimeElement(keys, element, out foundExact);
      }

   }
}
