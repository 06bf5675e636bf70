/*
 * Kinds of scene event; the single member Run carries the description RUN.
 */
using System.ComponentModel;

namespace Application.Core.Tcl.Domain.Events.Types.Scene
{
    public enum SceneEventType
    {
        [Description("RUN")]
        Run
    }
}
