/*
 * A rule groups a name with actions, scenes and events; Newtonsoft JSON handling of IRule goes
 * through ConcreteTypeConverter with Rule. SmartHomeTriggerType lists Events and Timetable.
 */
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Scenes;
using Application.Core.Utils.JsonConverters;
using Newtonsoft.Json;
using Action = Application.Core.Tcl.Domain.Actions.Action;
using Event = Application.Core.Tcl.Domain.Events.Event;

namespace Application.Core.Tcl.Domain.Rules
{
    [JsonConverter(typeof(ConcreteTypeConverter<IRule, Rule>))]
    public interface IRule
    {
        string Name { get; set; }
        ICollection<Action> Actions { get; set; }
        ICollection<Scene> Scenes { get; set; }
        ICollection<Event> Events { get; set; }
    }

    public enum SmartHomeTriggerType
    {
        Events,
        Timetable
    }
}
