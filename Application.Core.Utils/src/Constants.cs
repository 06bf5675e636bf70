/*
 * Holds shared settings as static readonly fields. Because they are not const, callers read them
 * at run time, so a new value here takes effect without recompiling the assemblies that use them.
 */
using System;
using System.Globalization;

namespace Application.Core.Utils
{
    public static class Constants
    {
        public static readonly Uri ValnotecPageUri = new Uri("https://www.vendor.example/");
        public static readonly string ValnotecPage = "www.vendor.example";

        public static readonly int ConnectTimeout = 60000;

        public static readonly int LogEventsLimit = 50000;
        public static readonly string TechnicalSupportNumber = "+48 22 000 00 00";

        /// <summary>
        /// Pass this as the format provider to get a dot decimal separator whatever the current
        /// culture is.
        /// </summary>
        public static readonly NumberFormatInfo FormatProviderWithDot = new NumberFormatInfo { NumberDecimalSeparator = "." };

        public static readonly int AddToTEOLInput = 8;

        public static readonly string FirmwareCompatibility_TALROLOR300W = "3.1.7";
    }
}
