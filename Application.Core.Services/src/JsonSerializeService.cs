/*
 * Converts objects to indented JSON text and back. Serialize embeds .NET type names where an
 * object's runtime type differs from its declared type, using short assembly names. Deserialize
 * reads only string input and passes each embedded type name through a shared binder that rejects
 * assemblies outside two name prefixes. Any failure while reading, including a rejected type,
 * yields default(T) rather than an exception.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Application.Core.Services
{
    public class JsonSerializeService : ISerializeService
    {
        public object Serialize(object deserialized)
        {
            // Auto writes a $type entry only where the runtime type differs from the declared one;
            // Simple drops version, culture and key, so the binder later sees a bare assembly name
            // it can check by prefix.
            var serialized = JsonConvert.SerializeObject(deserialized, Formatting.Indented, new JsonSerializerSettings {TypeNameHandling = TypeNameHandling.Auto, TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple});

            return serialized;
        }

        public T Deserialize<T>(object serialized)
        {
            // Non-string input, including null, skips parsing and returns this default.
            T deserialized = default(T);

            if (serialized is string xmlString)
            {
                try
                {
                    // Malformed text, a failed cast and the binder's rejection all throw here, and
                    // the catch turns each into default(T).
                    deserialized = (T)JsonConvert.DeserializeObject(xmlString, typeof(T), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = ApplicationTypes });
                }
                catch (System.Exception)
                {
                    deserialized = default(T);
                }

                if (deserialized == null)
                {
                    deserialized = default(T);
                }
            }

            return deserialized;
        }

        /// <summary>
        /// One binder for every call, so its cache of resolved types is kept as Json.NET's default binder keeps it.
        /// </summary>
        private static readonly ApplicationTypesBinder ApplicationTypes = new ApplicationTypesBinder();

        /// <summary>
        /// Embedded type names may only name this program's own types, as Serialize writes them.
        /// </summary>
        private class ApplicationTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A null assembly name is rejected as well, so a type name without an assembly
                // never reaches the base lookup.
                if (assemblyName == null || !(assemblyName.StartsWith("Application.Core") || assemblyName.StartsWith("VALNOTEC.Config.Two")))
                {
                    throw new JsonSerializationException($"Type {typeName}, {assemblyName} is not allowed");
                }

                // Permitted names go to the base binder, which resolves the type and caches it.
                return base.BindToType(assemblyName, typeName);
            }
        }
    }
}
