/*
 * Returns no contract converter for concrete Event subtypes, so the converter declared on Event is
 * skipped for them; other types resolve normally.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Application.Core.Tcl.Domain.Events.JsonConverters
{
	public class EventContractResolver : DefaultContractResolver
	{
		protected override JsonConverter ResolveContractConverter(Type objectType)
		{
			if (typeof(Event).IsAssignableFrom(objectType) && !objectType.IsAbstract)
				return null;

			return base.ResolveContractConverter(objectType);
		}
	}
}
