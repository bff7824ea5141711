/*
 * Json.NET converter for long and long? fields that reads whatever the source sends without
 * throwing. Null, unconvertible numbers, non-numeric strings and any other token type become null
 * for long? and 0 for long, and each case except a JSON null is logged.
 */
using System;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Datto.Api
{
    public class TolerantInt64Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(long) || objectType == typeof(long?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object nullValue = (objectType == typeof(long?)) ? (object)null : 0L;
            if (reader.TokenType == JsonToken.Null)
            {
                return nullValue;
            }
            // Convert.ToInt64 rounds a float to the nearest integer with ties to even, so 3.7
            // gives 4 and 2.5 gives 2; values outside the long range throw and are caught below.
            if (reader.TokenType == JsonToken.Integer || reader.TokenType == JsonToken.Float)
            {
                try
                {
                    return Convert.ToInt64(reader.Value);
                }
                catch (Exception ex) when (ex is OverflowException || ex is FormatException || ex is InvalidCastException)
                {
                    Logger.LogInfo($"[Datto] TolerantInt64Converter: failed to convert {reader.TokenType} value '{reader.Value}' at path '{reader.Path}' ({ex.GetType().Name}: {ex.Message}), returning default.");
                    return nullValue;
                }
            }
            if (reader.TokenType == JsonToken.String)
            {
                string s = reader.Value as string;
                // A numeric string such as "123" gives 123; an empty string, "abc" or "1.5" fail
                // the parse and fall through to the default.
                if (!string.IsNullOrEmpty(s) && long.TryParse(s, out long parsed))
                {
                    return parsed;
                }
                Logger.LogInfo($"[Datto] TolerantInt64Converter: non-numeric value '{s}' at path '{reader.Path}', returning default.");
                return nullValue;
            }
            // Any other token type, such as a boolean, is logged and mapped to the default.
            Logger.LogInfo($"[Datto] TolerantInt64Converter: unexpected token '{reader.TokenType}' at path '{reader.Path}', returning default.");
            return nullValue;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null long? is written as JSON null; any other value is unboxed to long and written
            // as a number.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteValue((long)value);
        }
    }
}
