/*
 * Kinds of action: switch, multiswitch, thermostat and sleep.
 */
namespace Application.Core.Tcl.Domain.Actions
{
    public enum ActionType
    {
        Switch,
        Multiswitch,
        Thermostat,
        Sleep
    }
}
