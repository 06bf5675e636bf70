/*
 * Base of every event: subclasses fix Source, and they can override Name and Detail. Equality
 * compares only Source, Name and Detail, and Text is left out of JSON.
 */
using Newtonsoft.Json;
using Application.Core.Tcl.Domain.Events.JsonConverters;

namespace Application.Core.Tcl.Domain.Events
{
	[JsonConverter(typeof(SmartHomeEventConverter))]
	public abstract class Event
	{
		public abstract EventSource Source { get; }

		public virtual string Name { get; set; }

		public virtual string Detail { get; set; }

		[JsonIgnore] public string Text { get; set; }

		public override bool Equals(object obj)
		{
			var check = obj as Event;

			return check != null &&
				   check.Source == Source &&
				   check.Name == Name &&
				   check.Detail == Detail;
		}
	}
}
