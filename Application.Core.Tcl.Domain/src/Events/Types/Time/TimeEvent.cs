/*
 * Event with Source fixed to TIME that carries days of the week and a time. Detail is left out of
 * JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Application.Core.Tcl.Domain.Events.Types.Time
{
	public class TimeEvent : Event, ITclTimeEvent
	{
		public override EventSource Source { get { return EventSource.TIME; } }

		public ICollection<TclDayOfWeek> DaysOfWeek { get; set; }

		public DateTime Time { get; set; }

		[JsonIgnore] public override string Detail { get; set; }
	}
}
