/*
 * Turns the text returned by a query into typed objects. The text is split into lines, the first
 * line is treated as a header, and each later line becomes one result. Scalar-like types are
 * converted line by line. Other types are built by matching header names, separated by the unit
 * separator character, to writable properties and parsing each field into the property's type.
 */
using Selrifen.DataCollection.Container1.Domain;

namespace Selrifen.DataCollection.Container1.Infra.Data;

/// <summary>
/// Represents a parser for REST SQL files.
/// </summary>
public class RestSqlFileParser : IRestSqlFileParser
{
    private const char UNIT_SEPARATOR = '\u001F';
    private const string WINDOWS_NEWLINE = "\r\n";
    private const string UNIX_NEWLINE = "\n";

    public IEnumerable<T> Parse<T>(string sqlValue)
    {
        // Empty lines are dropped, so trailing or blank lines never produce rows. The separator
        // comes from LineEnding.
        var values = sqlValue.Split(LineEnding(sqlValue), StringSplitOptions.RemoveEmptyEntries);

        if (values!.Length == 0)
        {
            // This is reached when the input is empty or holds only newlines, so at least a header
            // line is required.
            throw new InvalidOperationException("The file is empty.");
        }

        var type = typeof(T);

        if (IsPrimitiveType(type))
        {
            // Handle primitive types like int, string, decimal, etc.
            var listPrimitive = new List<T>();
            for (var i = 1; i < values.Length; i++)
            {
                var value = values[i].Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        // Nullable targets such as int? convert to their underlying type. A line
                        // that fails to convert is reported on the console and skipped instead of
                        // thrown.
                        var parsedValue = (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
                        listPrimitive.Add(parsedValue);
                    }
                    catch
                    {
                        Console.WriteLine($"Failed to parse value '{value}' as {typeof(T).Name}");
                    }
                }
            }
            return listPrimitive;
        }

        // Handle complex types (models)
        var headers = values[0].Split(UNIT_SEPARATOR);
        var list = new List<T>();
        for (var i = 1; i < values.Length; i++)
        {
            var row = values[i].Split(UNIT_SEPARATOR);
            // T needs a public parameterless constructor for Activator.CreateInstance.
            var item = (T)Activator.CreateInstance(type)!;
            for (var j = 0; j < headers.Length; j++)
            {
                // Lookup uses the exact header text; headers with no matching writable property
                // are ignored.
                var property = type.GetProperty(headers[j]);
                if (property != null && property.CanWrite)
                {
                    // A row with fewer fields than headers gets empty values for the missing
                    // columns.
                    var value = j < row.Length ? row[j] : string.Empty;
                    var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    var isNullable = IsNullableType(property.PropertyType);

                    // For headers Id and Name and a row holding "5" then the separator, Id becomes
                    // 5 and Name becomes null, because strings count as nullable.
                    if (string.IsNullOrEmpty(value) && isNullable)
                    {
                        property.SetValue(item, null);
                    }
                    else switch (propertyType)
                    {
                        case Type t when t == typeof(string):
                            property.SetValue(item, value);
                            break;
                        default:
                        {
                            // Every non-string property type must expose a public static
                            // Parse(string), and the field text is passed to it unchanged.
                            var parseMethod = propertyType.GetMethod("Parse", [typeof(string)]);
                            var parsedValue = parseMethod!.Invoke(null, [value]);
                            property.SetValue(item, parsedValue);
                            break;
                        }
                    }
                }
            }
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Determines the line ending used in the given string value.
    /// </summary>
    /// <param name="value">The string value to determine the line ending for.</param>
    /// <returns>The line ending used in the string value.</returns>
    private static string LineEnding(string value)
    {
        var lineEnding = UNIX_NEWLINE;
        // If any CRLF appears, the whole text is split on CRLF, so lone LF breaks stay inside
        // lines.
        if (value.Contains(WINDOWS_NEWLINE))
        {
            lineEnding = WINDOWS_NEWLINE;
        }

        return lineEnding;
    }

    private static bool IsNullableType(Type type)
    {
        // Value types are nullable only if they are Nullable<T> (e.g., int?, DateTime?)
        // Reference types are always nullable
        return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
    }

    /// <summary>
    /// Any Nullable&lt;T&gt; takes the line-by-line path, so results such as int? never use header
    /// matching.
    /// </summary>
    private static bool IsPrimitiveType(Type type)
    {
        // Handle primitive types like int, string, decimal, etc.
        return type.IsPrimitive ||
               type == typeof(string) ||
               type == typeof(decimal) ||
               type == typeof(DateTime) ||
               type == typeof(TimeSpan) ||
               Nullable.GetUnderlyingType(type) != null;
    }
}
