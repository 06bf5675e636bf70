using System;
using Newtonsoft.Json;

namespace Application.Core.Utils.JsonConverters
{
    /// <summary>
    /// Lets Json.NET read a value declared as TInterface by creating TConcrete. Writing is left to
    /// the default serializer.
    /// </summary>
    public class ConcreteTypeConverter<TInterface, TConcrete> : JsonConverter
        where TConcrete : TInterface
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TInterface);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Populate instead of Deserialize<TConcrete>: Json.NET also applies this converter
            // (declared on the interface) to TConcrete, which would call ReadJson again.
            var target = Activator.CreateInstance(typeof(TConcrete));
            serializer.Populate(reader, target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("ConcreteTypeConverter only reads; CanWrite is false.");
        }
    }
}
