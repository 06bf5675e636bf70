/*
 * Converts objects to and from XML strings with XmlSerializer, returning the text as object to fit
 * the serializer interface.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Application.Core.Services
{
    public class XmlSerializeService : ISerializeService
    {
        private bool _indent;

        public bool Indent
        {
            get => _indent;
            set => _indent = value;
        }

        public object Serialize(object deserialized)
        {
            string result = "";
            // Mapping the empty prefix to the empty namespace stops the serializer from writing
            // the default xsi and xsd namespace declarations on the root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            // Uses the runtime type of the argument, so a null argument fails here.
            var serializer = new XmlSerializer(deserialized.GetType());

            var settings = new XmlWriterSettings();
            settings.Indent = this.Indent;
            // The output starts directly at the root element, with no XML declaration line.
            settings.OmitXmlDeclaration = true;

            using (var textWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xmlWriter, deserialized, ns);
                    result += textWriter.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns default(T) both for input that is not a string and for any parse failure, so
        /// callers cannot tell either case from a serialized default value.
        /// </summary>
        public T Deserialize<T>(object serialized)
        {
            T deserialized = default(T);

            if (serialized is string xmlString)
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(T));

                    using (TextReader reader = new StringReader(serialized as string))
                    {
                        deserialized = (T)serializer.Deserialize(reader);
                    }
                }
                catch (System.Exception)
                {
                    deserialized = default(T);
                }
            }

            return deserialized;
        }
    }
}
