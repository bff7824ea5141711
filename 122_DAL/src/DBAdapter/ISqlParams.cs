using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace DAL.DBAdapter
{
    /// <summary>
    /// List based class to aid to create and parameters Sql
    /// </summary>
    public interface ISqlParams : IList<SqlParameter>
    {
        /// <summary>
        /// Create an input parameter
        /// </summary>
        /// <param name="value">value to input</param>
        /// <param name="descriptor">descriptor created on app startup.</param>
        /// <returns></returns>
        SqlParameter AddNew<T>(T value, ColumnDescriptor descriptor);

        /// <summary>
        /// Input parameter with an explicit SqlDbType instead of one inferred from the value.
        /// </summary>
        SqlParameter AddNew<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false);

        /// <summary>
        /// Create Input parameter setting nullable to false and defaulting parameter direction.
        /// </summary>
        /// <typeparam name="T">value type</typeparam>
        /// <param name="parameterName">name of input parameter</param>
        /// <param name="value">value of input parameter</param>
        /// <param name="nullable">is it nullable default false</param>
        /// <returns></returns>
        SqlParameter AddNew<T>(string parameterName, T value, bool nullable = false);

        /// <summary>
        /// Same as the inferred-type overload but also sets Size, e.g. for variable-length strings.
        /// </summary>
        SqlParameter AddNew<T>(string parameterName, T value, int size, bool nullable = false);

        /// <summary>
        /// Create an output parameter.
        /// </summary>
        /// <param name="parameterName">name of parameter</param>
        /// <param name="dbType">Tell sql data type.</param>
        /// <param name="nullable">Determines whether resulting parameter is nullable</param>
        /// <returns></returns>
        SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, bool nullable = false);

        /// <summary>
        /// Size is needed for variable-length output types, or the returned value may be truncated.
        /// </summary>
        SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, int size, bool nullable = false);

        /// <summary>
        /// The value is sent in and the procedure may overwrite it on return.
        /// </summary>
        SqlParameter AddNewInOutParameter<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false);

        SqlParameter AddNewReturnParameter(string parameterName, SqlDbType dbType, bool nullable = false);

        SqlParameter AddDefaultReturnParameter();
    }
}
