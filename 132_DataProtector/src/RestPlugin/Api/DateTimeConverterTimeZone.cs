/*
 * Json.NET converter for nullable dates: writes values as UTC, reads values into the configured
 * time zone, and passes null through in both directions.
 */
using Newtonsoft.Json;
using System;

namespace DataProtector.RestPlugin.Api
{
    public class DateTimeConverterTimeZone : JsonConverter<DateTime?>
    {
        public TimeZoneInfo TimeZone { get; set; }

        public DateTimeConverterTimeZone(TimeZoneInfo timezone)
        {
            TimeZone = timezone;
        }

        public override void WriteJson(JsonWriter writer, DateTime? value, JsonSerializer serializer)
        {
            if (!value.HasValue)
            {
                writer.WriteNull();
                return;
            }
            // ToUniversalTime treats a value of Unspecified kind as local time before converting
            // it.
            writer.WriteValue(value?.ToUniversalTime());
        }

        public override DateTime? ReadJson(JsonReader reader, Type objectType, DateTime? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                return null;
            }
            // The token must already have been read as a DateTime; ConvertTime takes the source
            // zone from its Kind and converts into TimeZone.
            return TimeZoneInfo.ConvertTime((DateTime)reader.Value, TimeZone);
        }

    }
}
