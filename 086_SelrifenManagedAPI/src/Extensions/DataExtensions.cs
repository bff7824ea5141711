/*
 * Maps ADO.NET query results onto objects and single-column sequences, and runs ad hoc SQL on a
 * DbConnection. Translate walks a reader row by row and fills each writable property that carries
 * a ColumnAttribute from the column of that name, falling back to a few conversions when a direct
 * set fails. TranslateColumn yields one column's values cast to the target type. The Execute*
 * helpers build a text command, attach the given parameters, open a single-result reader and hand
 * it to those two. So every row-returning method is a lazy iterator: no SQL runs until enumeration
 * starts, and the reader stays open until it ends or the enumerator is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace Selrifen.ManagedAPI.Extensions
{
    public static class DataExtensions
    {
        /// <summary>
        /// Scans the column names ignoring case and returns -1 when none matches, which Translate
        /// treats as a column the query did not return; on a match the ordinal comes from the
        /// reader's own GetOrdinal rather than the loop index.
        /// </summary>
        private static int FindOrdinal(IDataReader reader, string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return reader.GetOrdinal(name);
                }
            }
            return -1;
        }

        /// <summary>
        /// Creates one TResult per row and yields it after its mapped properties are set.
        /// Properties that are read-only, that lack a ColumnAttribute, or whose column is absent
        /// keep their constructor defaults. The property list is fetched once and reused for every
        /// row.
        /// </summary>
        public static IEnumerable<TResult> Translate<TResult>(this IDataReader reader) where TResult : new()
        {
            PropertyInfo[] props = typeof(TResult).GetProperties();
            while (reader.Read())
            {
                TResult entity = new TResult();
                foreach (PropertyInfo prop in props)
                {
                    if (prop.CanWrite)
                    {
                        //find db column mapping
                        ColumnAttribute attrib = prop.GetCustomAttribute<ColumnAttribute>(false);
                        if (attrib != null)
                        {
                            //valid column mapping found, get ordinal position of column
                            int ordinalPos = FindOrdinal(reader, attrib.Name);
                            //ordinal <0 means no results for column/record
                            if (ordinalPos >= 0)
                            {
                                // A null cell leaves the property at its default when the
                                // attribute allows nulls, and aborts the enumeration with an
                                // exception when CanBeNull is false.
                                if (reader.IsDBNull(ordinalPos))
                                {
                                    if (!attrib.CanBeNull)
                                    {
                                        throw new Exception(string.Format("Attempt to set non-nullable property '{0}' with null value from '{1}'.", prop.Name, attrib.Name));
                                    }
                                }
                                else
                                {
                                    object val = reader.GetValue(ordinalPos);
                                    try
                                    {
                                        // Succeeds only when the boxed cell value is assignable to
                                        // the property type as is; otherwise the catch below tries
                                        // a conversion.
                                        prop.SetValue(entity, val);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A conversion failure is an ArgumentException, whatever the
                                        // runtime's language.
                                        if (ex is ArgumentException)
                                        {
                                            // Unwraps Nullable<T> so a bool? or int? property
                                            // converts the same way as bool or int.
                                            Type propType = prop.PropertyType;
                                            if (propType.IsGenericType && (propType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                                            {
                                                propType = propType.GenericTypeArguments[0];
                                            }
                                            Type valType = val.GetType();
                                            if (valType.IsGenericType && (valType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                                            {
                                                valType = valType.GenericTypeArguments[0];
                                            }
                                            TypeCode propTypeCode = Type.GetTypeCode(propType);
                                            switch (propTypeCode)
                                            {
                                                // Integral cells become booleans by comparing with
                                                // zero: an Int64 value of 1 gives Convert.ToInt64(1)
                                                // != 0, so true, and 0 gives false; any other source
                                                // type ends in the rewritten exception.
                                                case TypeCode.Boolean:
                                                    switch (Type.GetTypeCode(valType))
                                                    {
                                                        case TypeCode.Int64:
                                                        case TypeCode.Int32:
                                                        case TypeCode.Int16:
                                                            prop.SetValue(entity, (Convert.ToInt64(val) != 0));
                                                            break;
                                                        default:
                                                            throw new Exception(ex.Message.Replace("cannot be converted to type", "is not convertable to type"), ex);
                                                    }
                                                    break;
                                                // Narrows through Convert, so an Int64 cell of 42
                                                // becomes 42, while a value outside the Int32 range
                                                // throws OverflowException out of the catch block.
                                                case TypeCode.Int32:
                                                    prop.SetValue(entity, Convert.ToInt32(val));
                                                    break;
                                                case TypeCode.Int16:
                                                    prop.SetValue(entity, Convert.ToInt16(val));
                                                    break;
                                                // Other target types are not converted; the original
                                                // ArgumentException is kept as the inner exception
                                                // under the reworded message.
                                                default:
                                                    throw new Exception(ex.Message.Replace("cannot be converted to type", "is not convertable to type"), ex);
                                            }
                                        }
                                        else
                                        {
                                            // Other failures, such as a TargetInvocationException
                                            // from a throwing setter, propagate with their
                                            // original stack trace.
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                yield return entity;
            }
        }

        /// <summary>
        /// The reader is opened on the first MoveNext and disposed by the using block when
        /// enumeration finishes or the consuming loop is left; the command itself stays owned by
        /// the caller.
        /// </summary>
        public static IEnumerable<TResult> ExecuteTranslate<TResult>(this DbCommand cmd) where TResult : new()
        {
            using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
            {
                foreach (TResult row in reader.Translate<TResult>())
                {
                    yield return row;
                }
            }
        }

        /// <summary>
        /// A null or empty colName reads the first column. The cast is an unboxing cast, so for
        /// value types TResult must match the cell's runtime type exactly (an Int64 cell read as
        /// int throws InvalidCastException), and a DBNull cell cannot be cast to string or any
        /// value type.
        /// </summary>
        public static IEnumerable<TResult> TranslateColumn<TResult>(this IDataReader reader, string colName = null)
        {
            // The ordinal lookup runs on the first MoveNext, before any row is read, so an unknown
            // column name fails before anything is yielded.
            int idx = string.IsNullOrEmpty(colName) ? 0 : reader.GetOrdinal(colName);
            while (reader.Read())
            {
                TResult result = (TResult)reader.GetValue(idx);
                yield return result;
            }
        }

        public static IEnumerable<TResult> ExecuteTranslateColumn<TResult>(this DbCommand cmd, string colName = null)
        {
            using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
            {
                foreach (TResult column in reader.TranslateColumn<TResult>(colName))
                {
                    yield return column;
                }
            }
        }

        /// <summary>
        /// Runs a one-off text command on an already open connection with the parameters added in
        /// order, then disposes the command; the affected-row count is discarded.
        /// </summary>
        public static void ExecuteNonQuery(this DbConnection connection, string cmdText, params DbParameter[] parameters)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = cmdText;
                foreach (DbParameter param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows, which
        /// HasSQLiteTable relies on.
        /// </summary>
        public static object ExecuteScalar(this DbConnection connection, string cmdText, params DbParameter[] parameters)
        {
            object retval = null;

            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = cmdText;
                foreach (DbParameter param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                retval = cmd.ExecuteScalar();
            }

            return retval;
        }

        /// <summary>
        /// Unlike the DbCommand overload, this one owns and disposes both command and reader once
        /// enumeration ends, and nothing, not even the parameter binding, happens before the first
        /// row is requested.
        /// </summary>
        public static IEnumerable<TResult> ExecuteTranslate<TResult>(this DbConnection connection, string cmdText, params DbParameter[] parameters) where TResult : new()
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = cmdText;
                foreach (DbParameter param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    foreach (TResult row in reader.Translate<TResult>())
                    {
                        yield return row;
                    }
                }
            }
        }

        /// <summary>
        /// colName comes before the params array, so callers supplying parameters must pass a
        /// column name or null first.
        /// </summary>
        public static IEnumerable<TResult> ExecuteTranslateColumn<TResult>(this DbConnection connection, string cmdText, string colName = null, params DbParameter[] parameters)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = cmdText;
                foreach (DbParameter param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    foreach (TResult column in reader.TranslateColumn<TResult>(colName))
                    {
                        yield return column;
                    }
                }
            }
        }
    }
}
