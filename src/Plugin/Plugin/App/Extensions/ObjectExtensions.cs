/*
 * Turns any object into a string, either as JSON through Newtonsoft or as XML through
 * XmlSerializer for the type T.
 */
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Plugin.App.Extensions
{
    public static class ObjectExtensions
    {
        public static string ToJson(this object source, Formatting formatting = Formatting.Indented)
        {
            // A null source gives an empty string rather than the JSON text null.
            return source != null ? JsonConvert.SerializeObject(source, formatting) : string.Empty;
        }
        public static string ToXML<T>(this T source) where T : class
        {
            // The serializer is built for the compile-time type T, not for source.GetType().
            var xmlSerializer = new XmlSerializer(typeof(T));

            using (StringWriter sw = new StringWriter())
            {
                xmlSerializer.Serialize(sw, source);
                return sw.ToString();
            }
        }
    }
}
