/*
 * Converts an object to another type by round-tripping it through JSON: the serializer writes it
 * as text, then SimpleJson reads that text back as the target type.
 */
using System;
using Nancy.Json.Simple;

namespace Nancy.Json
{
    public static class JavascripSerializerExtensions
    {
        public static object ConvertToType(this JavaScriptSerializer serializer, object obj, Type targetType)
        {
            // Both checks run before any serialization work starts.
            if (serializer == null)
            {
                throw new ArgumentNullException("serializer");
            }
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }
            return SimpleJson.DeserializeObject(
                serializer.Serialize(obj),
                targetType,
                System.Globalization.DateTimeStyles.None);
        }
    }
}
