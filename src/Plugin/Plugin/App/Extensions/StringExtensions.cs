/*
 * Turns XML or JSON text back into an object of type T; the XML path reads through an XmlReader
 * with DTD processing turned off.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Plugin.App.Extensions
{
    public static class StringExtensions
    {
        public static T GetObjectFromXML<T>(this string source) where T : class
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            using (var stringReader = new StringReader(source))
            {
                // Ignoring DTDs and setting the resolver to null keep the reader from processing
                // document type declarations or loading external resources.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    return (T)xmlSerializer.Deserialize(reader);
                }
            }
        }

        public static T GetObjectFromJson<T>(this string source) where T : class
        {
            // The JSON text null gives a null result.
            return JsonConvert.DeserializeObject<T>(source);
        }
    }
}
