/*
 * Converts configuration strings into enum values and falls back to a default instead of failing.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selrifen.DataCollection.Connectors.Helpers;

public static class ParseHelpers
{
    /// <summary>
    /// Scans the enum's fields and returns the first one whose StringValueAttribute text equals
    /// value exactly, comparing case-sensitively. If no attribute matches, defaultValue is
    /// returned.
    /// </summary>
    public static TEnum ParseEnumFromString<TEnum>(string value, TEnum defaultValue) where TEnum : Enum
    {
        FieldInfo[] fieldsInfo = typeof(TEnum).GetFields();
        StringValueAttribute? attr;
        foreach (FieldInfo fieldInfo in fieldsInfo)
        {
            attr = fieldInfo.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() as StringValueAttribute;
            if (attr != null && attr.StringValue == value)
            {
                return (TEnum)fieldInfo.GetValue(null)!;
            }
        }

        return defaultValue;
    }

    public static Selrifen.Capture.Capture ParseCaptureMode(IEnumerable<IServerModelProperty> properties, string propertyName)
    {
        try
        {
            // A missing property throws inside GetRequiredProperty, and a present but null value
            // becomes "None". An unknown or differently cased name makes Enum.Parse throw. Every
            // such failure lands in the catch and yields None.
            var value = ServerModelPropertyHelper.GetRequiredProperty(properties, propertyName) ?? Selrifen.Capture.Capture.None.ToString();
            return Enum.Parse<Selrifen.Capture.Capture>(value);
        }
        catch(Exception)
        {
            return Selrifen.Capture.Capture.None;
        }
    }
}
