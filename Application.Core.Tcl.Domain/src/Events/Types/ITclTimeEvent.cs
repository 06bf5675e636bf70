/*
 * Time trigger: the days of the week and the clock time to match.
 */
using System;
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Events.Types.Time;

namespace Application.Core.Tcl.Domain.Events.Types
{
    public interface ITclTimeEvent
    {
        ICollection<TclDayOfWeek> DaysOfWeek { get; set; }
        DateTime Time { get; set; }
    }
}
