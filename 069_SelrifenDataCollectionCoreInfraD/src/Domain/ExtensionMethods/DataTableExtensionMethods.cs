using System.Data;

namespace Selrifen.DataCollection.Core.Domain.ExtensionMethods;

public static class DataTableExtensionMethods
{
    /// <summary>
    /// Adds a column named after a property of <paramref name="type"/>, of the property's type (a nullable value
    /// type gives a column of its underlying type that allows DBNull).
    /// </summary>
    public static DataColumn AddColumnFromTypeProperty(this DataTable table, Type type, string propertyName)
    {
        var property = type.GetProperty(propertyName)
            ?? throw new ArgumentException($"{type.Name} has no property {propertyName}.", nameof(propertyName));
        var columnType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        return table.Columns.Add(property.Name, columnType);
    }
}
