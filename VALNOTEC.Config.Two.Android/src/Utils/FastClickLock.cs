/*
 * Debounces clicks across the whole app through one static timestamp. A click is allowed only when
 * more than 800 ms have passed since the last allowed one. The timestamp starts at
 * DateTime.MinValue, so the first click always passes.
 */
using System;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public static class FastClickLock
    {
        private static readonly int Delay = 800;
        private static DateTime _lastClick;

        public static bool CanClick()
        {
            bool isEnoughTime = (DateTime.Now.Subtract(_lastClick).TotalMilliseconds) > Delay;

            // Only allowed clicks move the timestamp. A rejected tap at 500 ms does not restart
            // the wait, so a tap at 801 ms still passes.
            if (isEnoughTime)
            {
                _lastClick = DateTime.Now;
            }

            return isEnoughTime;
        }
    }
}
