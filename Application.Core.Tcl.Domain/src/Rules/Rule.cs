/*
 * Holds a named rule's actions, scenes and events, and the constructor starts all three as empty
 * lists. Clone is shallow: the copy shares the same collection objects, so editing a list in one
 * shows in the other.
 */
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Rules.Triggers;
using System;
using System.Collections.Generic;
using Action = Application.Core.Tcl.Domain.Actions.Action;
using Event = Application.Core.Tcl.Domain.Events.Event;
using Application.Core.Tcl.Domain.Scenes;

namespace Application.Core.Tcl.Domain.Rules
{
	public class Rule : ICloneable, IRule
	{
		public string Name { get; set; }

		public ICollection<Action> Actions { get; set; }

        public ICollection<Scene> Scenes { get; set; }

		public ICollection<Event> Events { get; set; }

		public Rule()
		{
			Actions = new List<Action>();
			Scenes = new List<Scene>();
			Events = new List<Event>();
		}

		public object Clone()
		{
			return new Rule { Name = Name, Actions = Actions, Scenes = Scenes, Events = Events };
		}
	}
}
