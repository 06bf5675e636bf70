/*
 * Abstract base that fixes Source to ZW for all its subclasses.
 */
namespace Application.Core.Tcl.Domain.Events.Types.Zw
{
    public abstract class ZwEvent : Event
    {
        public override EventSource Source { get { return EventSource.ZW; } }
    }
}
