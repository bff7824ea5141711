using System;
using System.Collections;
using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    /// <summary>
    /// Applies to every List&lt;T&gt; property where it is attached, accepting either a bare array
    /// or an object with an "items" array.
    /// </summary>
    public sealed class ResultArrayOrItemsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType &&
                   objectType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JSON null yields null, not an empty list.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var elementType = objectType.GetGenericArguments()[0];
            var list = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(elementType));

            if (reader.TokenType == JsonToken.StartArray)
            {
                // Strategy: result is a raw array (legacy)
                ReadArrayElements(reader, serializer, elementType, list);
            }
            else if (reader.TokenType == JsonToken.StartObject)
            {
                // Strategy: result is { "items": [ ... ] } plus possible unknown members
                ReadObjectWithItemsArray(reader, serializer, elementType, list);
            }
            else
            {
                // Unexpected shape (number/string) — skip safely and return empty list
                reader.Skip();
            }

            return list;
        }

        private static void ReadArrayElements(JsonReader reader, JsonSerializer serializer, Type elementType, IList list)
        {
            // reader is positioned at StartArray
            // advance through elements
            while (reader.Read())
            {
                // Leaves the reader on EndArray, the position the converter must end on for its
                // caller.
                if (reader.TokenType == JsonToken.EndArray)
                    break;

                // It's positioned at an element token; let Json.NET read the element
                var item = serializer.Deserialize(reader, elementType);
                list.Add(item);
            }
        }

        private static void ReadObjectWithItemsArray(JsonReader reader, JsonSerializer serializer, Type elementType, IList list)
        {
            // reader is positioned at StartObject
            // iterate properties; when we find "items" and it's an array, parse it
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    var propName = (string)reader.Value;

                    // Move to the property value
                    if (!reader.Read())
                        break;

                    // If several "items" arrays appear, their elements are appended into one list.
                    if (string.Equals(propName, "items", StringComparison.OrdinalIgnoreCase) &&
                        reader.TokenType == JsonToken.StartArray)
                    {
                        ReadArrayElements(reader, serializer, elementType, list);
                    }
                    else
                    {
                        // Skip unknown or non-array values safely (handles strings, bools, numbers, objects, arrays)
                        reader.Skip();
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    // Stopping on EndObject leaves the reader where Json.NET expects after
                    // ReadJson.
                    break;
                }
                // ignore other tokens
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Always write as a plain JSON array under "result"
            serializer.Serialize(writer, value);
        }
    }
}
