/*
 * Reads JSON for the abstract Event type by switching on string fields: Source picks the event
 * family, and for ZW events Name picks the concrete class. Each branch turns the loaded object
 * back into text and deserializes it again with EventContractResolver settings, which are held in
 * a static field shared by all calls. CanWrite is false, so Json.NET never calls this converter
 * when writing events.
 */
using System;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Scene;
using Application.Core.Tcl.Domain.Events.Types.Time;
using Application.Core.Tcl.Domain.Events.Types.Zone;
using Application.Core.Tcl.Domain.Events.Types.Zw;
using Application.Core.Tcl.Domain.Events.Types.Zw.Types;
using Application.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Application.Core.Tcl.Domain.Events.JsonConverters
{
    public class SmartHomeEventConverter : JsonConverter
    {
        /// <summary>
        /// Built once and reused by every branch below; each nested DeserializeObject call uses
        /// these settings instead of the incoming serializer.
        /// </summary>
        static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
        {
            ContractResolver = new EventContractResolver()
        };
        
        public override bool CanConvert(Type objectType)
        {
            // Only the exact Event type passes this check; every subclass returns false.
            return objectType == typeof(Event);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, 
            JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            // Matching is exact and case-sensitive. A missing Source gives a null token, so
            // ToObject throws before any case is reached.
            switch (jsonObject["Source"].ToObject<string>())
            {
                case "TALROLOR":
                    return JsonConvert.DeserializeObject<TalrolorEvent>(jsonObject.ToString(), SpecifiedSubclassConversion);
                case "ZONE":
                    return JsonConvert.DeserializeObject<ZoneEvent>(jsonObject.ToString(), SpecifiedSubclassConversion);
                case "TIME":
                    return JsonConvert.DeserializeObject<TimeEvent>(jsonObject.ToString(), SpecifiedSubclassConversion);
                case "ZW":
                    // ZW events need a second key: Name selects one of seven classes, so Source
                    // "ZW" with Name "TEMPERATURE" gives a TemperatureEvent.
                    switch (jsonObject["Name"].ToObject<string>())
                    {
                        case "BATTERY_LEVEL":
                            return JsonConvert.DeserializeObject<BatteryLevelEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "THERMOSTAT_MODE":
                            return JsonConvert.DeserializeObject<ThermostatModeEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "TEMPERATURE":
                            return JsonConvert.DeserializeObject<TemperatureEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "SWITCH":
                            return JsonConvert.DeserializeObject<SwitchEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "SETPOINT":
                            return JsonConvert.DeserializeObject<SetpointEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "POWER_LEVEL":
                            return JsonConvert.DeserializeObject<PowerLevelEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                        case "MULTISWITCH":
                            return JsonConvert.DeserializeObject<MultiswitchEvent>(jsonObject.ToString(),
                                SpecifiedSubclassConversion);
                    }

                    // An unknown Name leaves the outer switch and reaches the throw below it, so a
                    // ZW event with an unknown Name fails the same way as an unknown Source.
                    break;
                case "SCENE":
                    return JsonConvert.DeserializeObject<SceneEvent>(jsonObject.ToString(), SpecifiedSubclassConversion);
                default:
                    // Any unlisted Source value stops deserialization with a plain Exception.
                    throw new Exception("Add Event to SmartHomeEventConverter!!!");
            }
            
            throw new Exception("Add Event to SmartHomeEventConverter!!!");
        }

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
