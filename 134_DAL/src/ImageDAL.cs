/*
 * Reads and writes base64-encoded images by name through the GetImage, GetAllActiveImages and
 * SetImage stored procedures. Each method opens a DbHelper connection labelled with the procedure
 * name, plus its parameters for the single-image calls, and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class ImageDAL
    {
        public static string GetImage(string name, bool factoryDefault = false)
        {
            string data = "";
            var args = new DBAdapter.SqlParams()
            {
                new SqlParameter("@name", name),
                new SqlParameter("@factory_default", factoryDefault),
            };
            using (var connection = DbHelper.GetConnection("GetImage " + args.ToStringSingleLine(), "GetImage"))
            using (var dataReader = DbHelper.ExecuteReaderEx(connection, "GetImage", args))
            {
                if (dataReader.Read())
                {
                    data = dataReader.GetString("base64_file");
                }
            }
            return data;
        }

        /// <summary>
        /// The name column becomes the dictionary key. A repeated name would make Add throw an
        /// ArgumentException, so the procedure must return each name only once.
        /// </summary>
        public static Dictionary<String, String> GetAllActiveImages()
        {
            var output = new Dictionary<String, String>();
            using (var connection = DbHelper.GetConnection("GetAllActiveImages", "GetAllActiveImages"))
            using (var dataReader = DbHelper.ExecuteReaderEx(connection, "GetAllActiveImages"))
            {
                while (dataReader.Read())
                {
                    string key = dataReader.GetString("name");
                    string val = dataReader.GetString("base64_file");
                    output.Add(key, val);
                }
            }
            return output;
        }

        /// <summary>
        /// Stores base64File under name through SetImage and returns nothing.
        /// </summary>
        public static void SetImage(string name, string base64File)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@name", name),
                new SqlParameter("@base64_file", base64File),
            };
            using (var connection = DbHelper.GetConnection("SetImage " + parameters.ToStringSingleLine(), "SetImage"))
                DbHelper.ExecuteProcedure(connection, "SetImage", parameters);
        }
    }
}
