using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Application.Core.Tcl.Domain.Actions.Converter
{
    /// <summary>
    /// Turns off the inherited Action converter for concrete subclasses.
    /// </summary>
    public class ActionContractResolver : DefaultContractResolver
    {
        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            // Concrete actions inherit the converter attribute, which would send them back into
            // SmartHomeActionsConverter without end.
            if (typeof(Action).IsAssignableFrom(objectType) && !objectType.IsAbstract)
                return null; // ignore the converter on concrete actions (thus avoiding a stack overflow)
            return base.ResolveContractConverter(objectType);

        }
    }


}
