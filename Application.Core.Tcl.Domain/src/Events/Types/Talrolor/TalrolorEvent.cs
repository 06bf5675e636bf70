/*
 * Event whose Source is fixed to TALROLOR; Name and Detail are free.
 */
namespace Application.Core.Tcl.Domain.Events.Types.Talrolor
{
	public class TalrolorEvent : Event, ITclSimpleEvent
	{
		public override EventSource Source { get { return EventSource.TALROLOR; } }
	}
}
