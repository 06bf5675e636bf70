/*
 * Writes a list of events to a debug log, merging runs of events that share a type and have
 * consecutive event numbers into one line.
 */
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MonitoringEvent;
using NLog;

namespace Application.Core.Domain.Device.Events
{
    /// <summary>
    /// Utils for device events
    /// </summary>
    public static class EventUtils
    {
        #region Publis

        public static void LogEvents(Logger logger, MonitoringEventBase[] events)
        {
            // Counts every event, so each line starts with the 1-based position of its first
            // event.
            var rowNumber = 1;

            var lastStartNumber = MonitoringEventType.Unknown;
            byte lastEndNumber = 0xFF;

            var startEventNumber = 0;

            string group = null;

            var currentStartNumber = MonitoringEventType.InputArm;
            byte currentEndNumber = 0;

            // Loops one step past the end so the final run is flushed. An empty array logs
            // nothing, because that single pass has index 0.
            for (var index = 0; index <= events.Length; index++)
            {
                var breakChain = true;

                if (index < events.Length)
                {
                    var ev = events[index];
                    currentStartNumber = ev.EventType;
                    currentEndNumber = ev.EventNumber;

                    // A run breaks when the number is not exactly one more than the previous, the
                    // type changes, or this is the first event.
                    breakChain = currentEndNumber - lastEndNumber != 1 || currentStartNumber != lastStartNumber || index == 0;
                }

                if (breakChain)
                {
                    var range = lastEndNumber - startEventNumber;
                    if (index > 0)
                    {
                        // For events (X,3), (X,4), (X,5), (Y,1), this logs "1: (n) X,3-5 (3
                        // events)" and then "4: (m) Y,1", where n and m are the numeric type
                        // values.
                        logger.Debug(group + ( range > 1 ? $"-{lastEndNumber} ({range + 1} events)" : ""));
                    }
                    lastStartNumber = currentStartNumber;
                    startEventNumber = currentEndNumber;
                    group = $"{rowNumber}: ({(int) currentStartNumber}) {currentStartNumber},{currentEndNumber}";
                }

                lastEndNumber = currentEndNumber;
                rowNumber++;
            }
        }

        #endregion
    }
}
