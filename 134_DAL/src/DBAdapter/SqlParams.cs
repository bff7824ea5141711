/*
 * Collects SqlParameter objects for PerformQuery, with helpers that create, append and return each
 * parameter so callers keep a handle and can read output or return values after execution. The
 * overloads cover descriptor-driven, explicitly typed, value-inferred, output, input-output and
 * return-value parameters.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.DBAdapter
{
    public class SqlParams : List<SqlParameter>, ISqlParams
    {
        /// <summary>
        /// Produces a new empty list on every read, so adding to it never affects other callers.
        /// </summary>
        public static SqlParams Empty => new SqlParams();

        /// <summary>
        /// Name, SQL type and nullability come from the descriptor. Size is set only when
        /// ColumnValueSize has a value; otherwise the provider's default is kept.
        /// </summary>
        public SqlParameter AddNew<T>(T value, ColumnDescriptor descriptor)
        {
            var sqlParam = new SqlParameter(descriptor.ColumnParamName, descriptor.ColumnType);
            if (descriptor.ColumnValueSize != null)
            {
                sqlParam.Size = (int) descriptor.ColumnValueSize;
            }

            sqlParam.Value = value;
            sqlParam.IsNullable = descriptor.CanBeNull;
            Add(sqlParam);

            return sqlParam;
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

        /// <summary>
        /// No SqlDbType is given, so the type is inferred from the runtime type of value.
        /// </summary>
        public SqlParameter AddNew<T>(string parameterName, T value, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, value)
            {
                Value = value,
                IsNullable = nullable
            };

            Add(param);

            return param;
        }

        /// <summary>
        /// Uses the same inference as above, plus an explicit Size, e.g. to fix the length of a
        /// string parameter.
        /// </summary>
        public SqlParameter AddNew<T>(string parameterName, T value, int size, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, value)
            {
                Value = value,
                IsNullable = nullable,
                Size = size
            };

            Add(param);

            return param;
        }

        /// <summary>
        /// Output parameters get no Value; the procedure fills it, and it can be read on the
        /// returned object after the command completes.
        /// </summary>
        public SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.Output
            };

            Add(param);

            return param;
        }

        public SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, int size, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.Output,
                Size = size
            };

            Add(param);

            return param;
        }

        /// <summary>
        /// Sends value in and receives the procedure's new value back on the same object.
        /// </summary>
        public SqlParameter AddNewInOutParameter<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, dbType)
            {
                Value = value,
                IsNullable = nullable,
                Direction = ParameterDirection.InputOutput
            };

            Add(param);

            return param;
        }

        public SqlParameter AddNewReturnParameter(string parameterName, SqlDbType dbType, bool nullable = false)
        {
            var param = new SqlParameter(parameterName, dbType)
            {
                IsNullable = nullable,
                Direction = ParameterDirection.ReturnValue
            };

            Add(param);

            return param;
        }

        public SqlParameter AddDefaultReturnParameter()
        {
            var param = new SqlParameter("@RETURN_VALUE", SqlDbType.Int)
            {
                IsNullable = false,
                Direction = ParameterDirection.ReturnValue
            };

            Add(param);

            return param;
        }
    }
}
