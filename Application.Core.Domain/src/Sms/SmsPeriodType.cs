/*
 * SMS period choices stored as non-contiguous codes, with the larger ones derived from earlier
 * members. Numbers between the listed codes name no member.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Sms
{
    public enum SmsPeriodType
    {
        [Description("MIN_5")]
        FiveMinutes = 0,

        [Description("MIN_10")]
        TenMinutes = 1,

        [Description("MIN_15")]
        FifteenMinutes = 2,

        [Description("MIN_30")]
        ThirtyMinutes = 5,

        [Description("HOUR_1")]
        OneHour = 11,

        [Description("HOUR_2")]
        TwoHours = 23,

        [Description("HOUR_6")]
        SixHours = 71,

        /// <summary>
        /// Evaluates to 71 * 2 + 1 = 143. OneDay then gives 143 + 24 = 167, and SevenDays gives 167
        /// + 6 = 173, all below Maximum's 255.
        /// </summary>
        [Description("HOUR_12")]
        TwelveHours = (SixHours * 2) + 1,

        [Description("DAY_1")]
        OneDay = TwelveHours + 24,

        [Description("DAY_7")]
        SevenDays = OneDay + 6,

        [Description("Maximum")]
        Maximum = byte.MaxValue
    }
}
