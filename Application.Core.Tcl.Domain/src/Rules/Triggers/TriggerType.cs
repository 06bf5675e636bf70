/*
 * Three trigger kinds: control panel event, timetable and smart-device event.
 */
namespace Application.Core.Tcl.Domain.Rules.Triggers
{
    public enum TriggerType
    {
        ControlPanelEvent,
        Timetable,
        SmartDeviceEvent
    }
}
