/*
 * Event ordering; Unknown (2) means neither Normal nor Reversed.
 */
namespace Application.Core.Domain.Monitor
{
    public enum EventsDirection
    {
        Normal = 0,
        Reversed = 1,
        Unknown = 2,
    };
}
