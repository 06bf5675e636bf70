using Newtonsoft.Json;

namespace Application.Core.Services
{
    public class JsonSerializeService : ISerializeService
    {
        public object Serialize(object deserialized)
        {
            // Auto writes a $type entry only where the runtime type differs from the declared
            // type. Simple assembly names leave out version and key.
            var serialized = JsonConvert.SerializeObject(deserialized, Formatting.Indented, new JsonSerializerSettings {TypeNameHandling = TypeNameHandling.Auto, TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple});

            return serialized;
        }

        public T Deserialize<T>(object serialized)
        {
            T deserialized = default(T);

            if (serialized is string xmlString)
            {
                try
                {
                    // Auto is used here too so that $type entries written by Serialize are read
                    // back. Bad input or non-string input gives default(T).
                    deserialized = (T)JsonConvert.DeserializeObject(xmlString, typeof(T), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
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
    }
}
