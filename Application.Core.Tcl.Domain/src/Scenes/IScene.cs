/*
 * A scene is a name plus a sequence of actions; Newtonsoft JSON handling of IScene goes through
 * ConcreteTypeConverter with Scene.
 */
using System.Collections.Generic;
using Application.Core.Utils.JsonConverters;
using Newtonsoft.Json;
using Action = Application.Core.Tcl.Domain.Actions.Action;

namespace Application.Core.Tcl.Domain.Scenes
{
    [JsonConverter(typeof(ConcreteTypeConverter<IScene, Scene>))]
    public interface IScene
    {
        string Name { get; set; }
        IEnumerable<Action> Actions { get; set; }
    }
}
