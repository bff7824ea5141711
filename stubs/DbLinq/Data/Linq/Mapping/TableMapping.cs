// Stand-in for the DbLinq library: how an entity class maps to a table, read from the
// System.Data.Linq.Mapping attributes ([Table], [Column]) that the entity classes carry.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DbLinq.Data.Linq.Mapping
{
    /// <summary>One mapped column: its name and the member (or Storage field) holding its value.</summary>
    internal sealed class ColumnMapping
    {
        public string Name;
        public string MemberName;
        public Type Type;
        public bool IsPrimaryKey;
        public bool IsDbGenerated;
        internal FieldInfo Field;
        internal PropertyInfo Property;

        // LINQ to SQL reads and writes through the Storage field when one is named, skipping the setter.
        public object Get(object entity) => Field != null ? Field.GetValue(entity) : Property.GetValue(entity, null);

        public void Set(object entity, object value)
        {
            if (Field != null) Field.SetValue(entity, value);
            else Property.SetValue(entity, value, null);
        }
    }

    /// <summary>The table of an entity type: its name, columns in declaration order, and key columns.</summary>
    internal sealed class TableMapping
    {
        static readonly ConcurrentDictionary<Type, TableMapping> tables = new ConcurrentDictionary<Type, TableMapping>();

        public readonly Type Type;
        public readonly string QuotedName;
        public readonly List<ColumnMapping> Columns = new List<ColumnMapping>();
        public readonly List<ColumnMapping> Keys;

        public static TableMapping Get(Type type) => tables.GetOrAdd(type, t => new TableMapping(t));

        TableMapping(Type type)
        {
            Type = type;
            var table = (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute), true);
            // "main.backupjob" names schema and table, so each part is quoted on its own.
            QuotedName = string.Join(".", (table?.Name ?? type.Name).Split('.').Select(Quote));
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) hierarchy.Insert(0, t);
            foreach (var t in hierarchy)
                foreach (var member in t.GetMembers(all | BindingFlags.DeclaredOnly).Where(m => m is PropertyInfo || m is FieldInfo))
                {
                    var column = (ColumnAttribute)Attribute.GetCustomAttribute(member, typeof(ColumnAttribute), true);
                    if (column == null) continue;
                    var c = new ColumnMapping
                    {
                        Name = column.Name ?? member.Name,
                        MemberName = member.Name,
                        IsPrimaryKey = column.IsPrimaryKey,
                        IsDbGenerated = column.IsDbGenerated,
                        Property = member as PropertyInfo,
                        Field = column.Storage != null ? FindField(type, column.Storage) : member as FieldInfo,
                    };
                    if (c.Field == null && column.Storage != null)
                        throw new InvalidOperationException($"{type.Name}.{member.Name}: no storage field '{column.Storage}'.");
                    c.Type = c.Property?.PropertyType ?? ((FieldInfo)member).FieldType;
                    Columns.Add(c);
                }
            Keys = Columns.Where(c => c.IsPrimaryKey).ToList();
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        public ColumnMapping Find(string memberName) => Columns.FirstOrDefault(c => c.MemberName == memberName);

        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>A member value as a command parameter value.</summary>
        public static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            if (value is char) return value.ToString();
            return value;
        }

        /// <summary>A value read from SQLite as a value of the member's type (NULL gives the type's default).</summary>
        public static object FromDb(object value, Type type)
        {
            var u = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull) return type.IsValueType && u == type ? Activator.CreateInstance(type) : null;
            if (u.IsInstanceOfType(value)) return value;
            var s = value as string;
            if (u.IsEnum) return s != null ? Enum.Parse(u, s, true) : Enum.ToObject(u, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (u == typeof(bool)) return s != null ? s == "1" || bool.Parse(s) : Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (u == typeof(DateTime) && s != null) return DateTime.Parse(s, CultureInfo.InvariantCulture);
            if (u == typeof(Guid)) return value is byte[] b ? new Guid(b) : Guid.Parse(value.ToString());
            if (u == typeof(char) && s != null) return s[0];
            return Convert.ChangeType(value, u, CultureInfo.InvariantCulture);
        }
    }
}
