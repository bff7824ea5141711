/*
 * Builds SqlParameter objects for stored-procedure calls and collects them in a list that
 * PerformQuery attaches to its command. Each Add method creates one parameter, appends it and
 * returns it, so the caller can read an output or return value from it after execution. Input
 * parameters get their SQL type from a ColumnDescriptor, an explicit SqlDbType, or inference from
 * the value; the other variants set Direction instead of the default Input.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace DAL.DBAdapter
{
    public class SqlParams : List<SqlParameter>, ISqlParams
    {
        /// <summary>
        /// Each access builds a new, separate list, so adding to Empty never affects another
        /// caller.
        /// </summary>
        public static SqlParams Empty => new SqlParams();

        public SqlParameter AddNew<T>(T value, ColumnDescriptor descriptor)
        {
            var param = new SqlParameter(descriptor.ColumnParamName, descriptor.ColumnType);
            // Size is set only when the descriptor carries one; otherwise the SqlParameter default
            // is left in place.
            if (descriptor.ColumnValueSize != null)
            {
                param.Size = descriptor.ColumnValueSize.GetValueOrDefault();
            }
            param.Value = value;
            param.IsNullable = descriptor.CanBeNull;
            Add(param);
            return param;
        }

        public SqlParameter AddNew<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, dbType)
            {
                Value = value,
                IsNullable = nullable
            };
            Add(param);
            return param;
        }

        public SqlParameter AddNew<T>(string parameterName, T value, bool nullable = false)
        {
            // Because value is a generic T, the object overload of the SqlParameter constructor is
            // always chosen, so the SQL type is inferred from the value even for a literal 0.
            var parameter = new SqlParameter(parameterName, value)
            {
                Value = value,
                IsNullable = nullable
            };
            Add(parameter);
            return parameter;
        }

        public SqlParameter AddNew<T>(string parameterName, T value, int size, bool nullable = false)
        {
            // Same inference as above, with Size fixing the length, for example of a string value.
            var parameter = new SqlParameter(parameterName, value)
            {
                Value = value,
                IsNullable = nullable,
                Size = size
            };
            Add(parameter);
            return parameter;
        }

        /// <summary>
        /// No Value is set; the caller reads parameter.Value after the procedure has run.
        /// </summary>
        public SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, bool nullable = false)
        {
            var parameter = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.Output
            };
            Add(parameter);
            return parameter;
        }

        public SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, int size, bool nullable = false)
        {
            var parameter = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.Output,
                Size = size
            };
            Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Carries value into the procedure and receives the procedure's new value back in the same
        /// parameter.
        /// </summary>
        public SqlParameter AddNewInOutParameter<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false)
        {
            var parameter = new SqlParameter(parameterName, dbType)
            {
                Value = value,
                IsNullable = nullable,
                Direction = ParameterDirection.InputOutput
            };
            Add(parameter);
            return parameter;
        }

        public SqlParameter AddNewReturnParameter(string parameterName, SqlDbType dbType, bool nullable = false)
        {
            var parameter = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.ReturnValue
            };
            Add(parameter);
            return parameter;
        }

        public SqlParameter AddDefaultReturnParameter()
        {
            var parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int)
            {
                IsNullable = false,
                Direction = ParameterDirection.ReturnValue
            };
            Add(parameter);
            return parameter;
        }
    }
}
