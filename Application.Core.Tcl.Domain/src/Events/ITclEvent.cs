/*
 * Event identity for the Tcl layer: a source plus name and detail strings, with TclEventTypes
 * whose Description texts name the Tcl event commands such as ev_src and ev_data.
 */
using System.ComponentModel;

namespace Application.Core.Tcl.Domain.Events
{
    public interface ITclEvent
    {
        EventSource Source { get; }
        string Name { get; set; }
        string Detail { get; set; }
    }

    public enum EventSource
    {
        TALROLOR,
        ZONE,
        TIME,
        ZW,
        SCENE
    }

    public enum TclEventTypes
    {
        [Description("ev_src")]
        Source,
        [Description("ev_name")]
        Name,
        [Description("ev_detail")]
        Detail,
        [Description("ev_data")]
        Data, // contains json data
        [Description("ev_after")]
        After
    }
}
