/*
 * Json.NET converter that reads an empty JSON object for type T as null instead of an instance
 * with default members; other tokens go through the serializer as usual and writing is unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace PowerProtectCSM.Common
{
    public class EmptyToNullConverter<T> : JsonConverter where T : class
    {
        public override bool CanConvert(Type objectType)
        {
            // Exact type match only, so subclasses of T are not handled by this converter.
            return typeof(T) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartObject)
            {
                var jsonObject = JObject.Load(reader);
                // "{}" has no values and yields null, while {"a":1} is converted to T.
                if (jsonObject.HasValues)
                {
                    return jsonObject.ToObject<T>();
                }

                return null;
            }

            // fallback for normal object deserialization
            return serializer.Deserialize<T>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }



}
