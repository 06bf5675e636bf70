namespace Application.Core.Tcl.Domain.Events.Types
{
    /// <summary>
    /// Event that has rule trigger - equal.
    /// </summary>
    public interface ITclEqualEvent : ITclEvent
    {
        /// <summary>
        /// Compared with ev_data -value for equality.
        /// </summary>
        int Value { get; set; }
    }
}
