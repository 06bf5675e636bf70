/*
 * Scene event with Source fixed to SCENE. Name comes from the description of Type, and Detail
 * reads and writes SceneName.
 */
using Application.Core.Utils;
using Newtonsoft.Json;

namespace Application.Core.Tcl.Domain.Events.Types.Scene
{
    public class SceneEvent : Event, ITclSceneEvent
    {
        public override EventSource Source { get { return EventSource.SCENE; } }
        public override string Name { get { return Functions.EnumDescriptionToString(Type); } }
        public override string Detail { get { return SceneName; } set { SceneName = value; } }
        public string SceneName { get; set; }
        public SceneEventType Type { get; set; }
    }
}
