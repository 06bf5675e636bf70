/*
 * Scene trigger: the scene's name and the kind of scene event.
 */
using Application.Core.Tcl.Domain.Events.Types.Scene;

namespace Application.Core.Tcl.Domain.Events.Types
{
    public interface ITclSceneEvent
    {
        string SceneName { get; set; }
        SceneEventType Type { get; set; }
    }
}
