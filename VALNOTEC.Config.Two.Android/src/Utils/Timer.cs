using System;

namespace VALNOTEC.Config.Two.Android.Utils
{
    /// <summary>
    /// Time stamps for the start-up log lines.
    /// </summary>
    public static class Timer
    {
        /// <summary>
        /// The time of day to the millisecond, so log lines of one start can be compared.
        /// </summary>
        public static string GetTime(DateTime time)
        {
            return time.ToString("HH:mm:ss.fff");
        }
    }
}
