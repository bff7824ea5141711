/*
 * Adds fluent helpers that build SqlParameter lists through DbHelper's factory methods, plus a
 * joiner that turns an int array into a comma-separated string.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    public static class Extensions
    {
        //parameters collection extensions
        public static void AddParameter(this List<SqlParameter> parameters, string parameterName, SqlDbType parameterType, object parameterValue, ParameterDirection parameterDirection)
        {
            // Each helper appends one parameter built by the matching DbHelper factory, so naming
            // and direction rules stay in one place.
            parameters.Add(DbHelper.CreateParameter(parameterName, parameterType, parameterValue, parameterDirection));
        }

        public static void AddInputParameter(this List<SqlParameter> parameters, string parameterName, SqlDbType parameterType, object parameterValue)
        {
            parameters.Add(DbHelper.CreateInputParameter(parameterName, parameterType, parameterValue));
        }

        public static void AddOutputParameter(this List<SqlParameter> parameters, string parameterName, SqlDbType parameterType, object parameterValue)
        {
            parameters.Add(DbHelper.CreateOutputParameter(parameterName, parameterType, parameterValue));
        }

        public static void AddInputOutputParameter(this List<SqlParameter> parameters, string parameterName, SqlDbType parameterType, object parameterValue)
        {
            parameters.Add(DbHelper.CreateInputOutputParameter(parameterName, parameterType, parameterValue));
        }

        public static void AddErrorOutputParameter(this List<SqlParameter> parameters)
        {
            // Appends the ERROR_ID output parameter, whose value GetErrorCode(IList<SqlParameter>)
            // reads after execution.
            parameters.Add(DbHelper.CreateErrorParameter());
        }


        //Integer array extensions
        public static string ArrayOfIntegersToString(this int[] array)
        {
            // Null and empty arrays both give "", and there is no trailing comma. For example {3,
            // 5, 8} gives "3,5,8" and {7} gives "7".
            if (array == null || array.Length == 0)
                return "";

            var result = new StringBuilder(array[0].ToString());
            for (int i = 1; i < array.Length; i++)
                result.Append("," + array[i].ToString());

            return result.ToString();
        }


    }
}
