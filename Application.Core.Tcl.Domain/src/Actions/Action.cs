/*
 * Abstract base for all actions; each subclass reports its fixed ActionType, and JSON reads
 * dispatch through SmartHomeActionsConverter.
 */
using Application.Core.Tcl.Domain.Actions.Converter;
using Newtonsoft.Json;

namespace Application.Core.Tcl.Domain.Actions {
	[JsonConverter( typeof(SmartHomeActionsConverter) )]
	public abstract class Action {
		public abstract ActionType Type { get; }

		public Action() {
		}
	}
}
