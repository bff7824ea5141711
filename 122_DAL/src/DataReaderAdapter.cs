using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Common;

namespace DAL
{
    /// <summary>
    /// Wraps a data reader for the DAL: values can be read by column name, and ReadObject fills an
    /// entity from the current row. A property is matched to the column named by its
    /// FieldNameAttribute, or else to the column with the property's own name, without regard to
    /// case. Columns the row lacks and NULL values leave the property at its default.
    /// Disposing the adapter disposes the wrapped reader.
    /// </summary>
    public class DataReaderAdapter : IDisposable
    {
        private readonly IDataReader reader;
        private Dictionary<string, int> ordinals;

        public DataReaderAdapter(IDataReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            this.reader = reader;
        }

        public object this[int i]
        {
            get { return reader[i]; }
        }

        public object this[string name]
        {
            get { return reader[GetOrdinal(name)]; }
        }

        public int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        /// <summary>
        /// Moves to the next result set; the column names of the new set replace the old ones.
        /// </summary>
        public bool NextResult()
        {
            ordinals = null;
            return reader.NextResult();
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            reader.Dispose();
        }

        public int GetOrdinal(string name)
        {
            int ordinal;
            if (Ordinals.TryGetValue(name, out ordinal)) return ordinal;
            throw new IndexOutOfRangeException(name);
        }

        public bool HasField(string name)
        {
            return Ordinals.ContainsKey(name);
        }

        public string GetName(int i)
        {
            return reader.GetName(i);
        }

        public Type GetFieldType(int i)
        {
            return reader.GetFieldType(i);
        }

        public bool IsDBNull(int i)
        {
            return reader.IsDBNull(i);
        }

        /// <summary>
        /// NULL comes back as null.
        /// </summary>
        public string GetString(int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        public string GetString(string name)
        {
            return GetString(GetOrdinal(name));
        }

        public int GetInt32(int i)
        {
            return reader.GetInt32(i);
        }

        public int GetInt32(string name)
        {
            return reader.GetInt32(GetOrdinal(name));
        }

        public long GetInt64(int i)
        {
            return reader.GetInt64(i);
        }

        public long GetInt64(string name)
        {
            return reader.GetInt64(GetOrdinal(name));
        }

        public byte GetByte(int i)
        {
            return reader.GetByte(i);
        }

        public byte GetByte(string name)
        {
            return reader.GetByte(GetOrdinal(name));
        }

        public bool GetBoolean(int i)
        {
            return reader.GetBoolean(i);
        }

        public bool GetBoolean(string name)
        {
            return reader.GetBoolean(GetOrdinal(name));
        }

        public DateTime GetDateTime(int i)
        {
            return reader.GetDateTime(i);
        }

        public DateTime GetDateTime(string name)
        {
            return reader.GetDateTime(GetOrdinal(name));
        }

        public Guid GetGuid(int i)
        {
            return reader.GetGuid(i);
        }

        public Guid GetGuid(string name)
        {
            return reader.GetGuid(GetOrdinal(name));
        }

        /// <summary>
        /// Builds a T from the current row (see the class summary for how columns are matched).
        /// </summary>
        public T ReadObject<T>() where T : new()
        {
            T result = new T();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // A column that a FieldNameAttribute names belongs to that property, not to another one of the column's name
            // (EmailingSchedule's EmailBlocIdsCsv reads "EmailBlocIds" and fills the list EmailBlocIds from it).
            var named = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (PropertyInfo property in properties)
            {
                FieldNameAttribute attribute = (FieldNameAttribute)Attribute.GetCustomAttribute(property, typeof(FieldNameAttribute));
                if (attribute != null && attribute.FieldName != null) named.Add(attribute.FieldName);
            }
            foreach (PropertyInfo property in properties)
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0) continue;

                FieldNameAttribute attribute = (FieldNameAttribute)Attribute.GetCustomAttribute(property, typeof(FieldNameAttribute));
                string column = attribute != null ? attribute.FieldName : named.Contains(property.Name) ? null : property.Name;

                int ordinal;
                if (column == null || !Ordinals.TryGetValue(column, out ordinal) || reader.IsDBNull(ordinal)) continue;

                try
                {
                    property.SetValue(result, ConvertValue(reader.GetValue(ordinal), property.PropertyType), null);
                }
                catch (Exception ex)
                {
                    throw new InvalidCastException(string.Format("Column '{0}' cannot be read into {1}.{2} ({3}).",
                        column, typeof(T).Name, property.Name, property.PropertyType.Name), ex);
                }
            }
            // A field a FieldNameAttribute names is filled as such a property is (Rule's timeZoneID, behind a setter
            // that takes -1 for none).
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                FieldNameAttribute attribute = (FieldNameAttribute)Attribute.GetCustomAttribute(field, typeof(FieldNameAttribute));
                int ordinal;
                if (attribute == null || attribute.FieldName == null || !Ordinals.TryGetValue(attribute.FieldName, out ordinal) || reader.IsDBNull(ordinal)) continue;
                field.SetValue(result, ConvertValue(reader.GetValue(ordinal), field.FieldType));
            }
            return result;
        }

        private Dictionary<string, int> Ordinals
        {
            get
            {
                if (ordinals == null)
                {
                    // The first column of a name wins when a result set repeats one.
                    var map = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i);
                        if (!map.ContainsKey(name)) map.Add(name, i);
                    }
                    ordinals = map;
                }
                return ordinals;
            }
        }

        private static object ConvertValue(object value, Type target)
        {
            Type type = Nullable.GetUnderlyingType(target) ?? target;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum)
            {
                return value is string
                    ? Enum.Parse(type, (string)value, true)
                    : Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            }
            if (type == typeof(Guid)) return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            if (type == typeof(string)) return Convert.ToString(value);
            return Convert.ChangeType(value, type);
        }
    }
}
