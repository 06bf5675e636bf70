namespace Application.Core.Tcl.Domain.Rules.Triggers
{
    /// <summary>
    /// Marker for rule triggers.
    /// </summary>
    public interface ITrigger
    {
    }
}
