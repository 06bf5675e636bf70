namespace Application.Core.Tcl.Domain.Events.Types
{
    /// <summary>
    /// Event matched on its Source-Name-Detail key alone.
    /// </summary>
    public interface ITclSimpleEvent : ITclEvent
    {
    }
}
