/*
 * Event whose Source is fixed to ZONE; Name and Detail are free.
 */
namespace Application.Core.Tcl.Domain.Events.Types.Zone
{
	public class ZoneEvent : Event, ITclSimpleEvent
	{
		public override EventSource Source { get { return EventSource.ZONE; } }
	}
}
