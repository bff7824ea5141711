/*
 * Shorthand extension methods that build SqlParameters through the matching DbHelper
 * Create*Parameter methods and append them to the caller's list, plus a helper that joins an int
 * array into comma-separated text.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    /// <summary>
    /// The following extensions are a shorthand in adding parameters to a list of SqlParameter.
    /// </summary>
    public static class Extensions
    {
        public static void AddParameter(this List<SqlParameter> parameters, string parameterName, SqlDbType parameterType, object parameterValue, ParameterDirection parameterDirection)
        {
            parameters.Add(DbHelper.CreateParameter(parameterName, parameterType, parameterValue, parameterDirection));
        }

        /// <summary>
        /// Unlike the other Add methods, this one returns the same list, so calls can be chained,
        /// e.g. list.AddInputParameter(...).AddInputParameter(...).
        /// </summary>
        public static List<SqlParameter> AddInputParameter(this List<SqlParameter> parameters,string parameterName, SqlDbType parameterType, object parameterValue)
        {
            parameters.Add(DbHelper.CreateInputParameter(parameterName, parameterType, parameterValue));
            return parameters;
        }

        /// <summary>
        /// The value defaults to null; DbHelper.ApplyParameters turns null into DBNull only for
        /// non-output parameters, so an output parameter keeps its null.
        /// </summary>
        public static void AddOutputParameter(this List<SqlParameter> parameters,  string parameterName, SqlDbType parameterType, object parameterValue = null)
        {
            parameters.Add(DbHelper.CreateOutputParameter(parameterName, parameterType, parameterValue));
        }

        public static void AddInputOutputParameter(this List<SqlParameter> parameters,string parameterName, SqlDbType parameterType, object parameterValue)
        {
            parameters.Add(DbHelper.CreateInputOutputParameter(parameterName,  parameterType, parameterValue));
        }

        /// <summary>
        /// Adds the int output parameter named by DbHelper's ERROR_ID, which GetErrorCode reads
        /// back after execution.
        /// </summary>
        public static void AddErrorOutputParameter(this List<SqlParameter> parameters)
        {
            parameters.Add(DbHelper.CreateErrorParameter());
        }

        public static string ArrayOfIntegersToString(this int[] array)
        {
            if (array == null || array.Length == 0) return "";
            // Seeding with the first element avoids a stray comma: {3, 7, 9} gives "3,7,9"; null
            // or empty gives "".
            var stringList = new StringBuilder(array[0].ToString());
            for (var i = 1; i < array.Length; i++)
            {
                stringList.Append("," + array[i]);
            }

            return stringList.ToString();
        }
    }
}
