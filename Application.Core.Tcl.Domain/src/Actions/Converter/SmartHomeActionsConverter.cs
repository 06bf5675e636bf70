/*
 * Reads JSON for the abstract Action type. ReadJson loads the whole object, picks the concrete
 * class from its Type field, then deserializes the text again. The second pass uses settings whose
 * ActionContractResolver ignores this converter on concrete actions, so the nested call does not
 * come back here. CanWrite is false, so this converter is never used for writing.
 */
using System;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Application.Core.Tcl.Domain.Actions.Converter
{
    public class SmartHomeActionsConverter : JsonConverter
    {
        /// <summary>
        /// Built once and shared by every ReadJson call; the incoming serializer and its settings
        /// are not used for the nested pass.
        /// </summary>
        static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
        {
            ContractResolver = new ActionContractResolver()
        };

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Action);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            // If the Type property is missing, the indexer yields null and the ToObject call
            // throws; a Type value with no case reaches the default throw.
            switch (jsonObject["Type"].ToObject<ActionType>())
            {
                case ActionType.Multiswitch:
                    return JsonConvert.DeserializeObject<MultiswitchAction>(jsonObject.ToString(), SpecifiedSubclassConversion);
                case ActionType.Switch:
                    return JsonConvert.DeserializeObject<SwitchAction>(jsonObject.ToString(), SpecifiedSubclassConversion);
                case ActionType.Thermostat:
                    return JsonConvert.DeserializeObject<ThermostatAction>(jsonObject.ToString(), SpecifiedSubclassConversion);
                default:
                    throw new Exception("Add ActionType to SmartHomeActionsConverter!!!");
            }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
