/*
 * Days of the week, Monday first, whose Description texts are three-letter abbreviations;
 * TclBuilder compares them with Tcl's clock format %a output.
 */
using System.ComponentModel;

namespace Application.Core.Tcl.Domain.Events.Types.Time
{
    public enum TclDayOfWeek
    {
        [Description("Mon")]
        Monday,
        [Description("Tue")]
        Tuesday,
        [Description("Wed")]
        Wednesday,
        [Description("Thu")]
        Thursday,
        [Description("Fri")]
        Friday,
        [Description("Sat")]
        Saturday,
        [Description("Sun")]
        Sunday
    }
}
