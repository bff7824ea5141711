/*
 * Stores and loads images as base64 text keyed by name, through three stored procedures. Each call
 * opens its own connection and disposes it before returning. A named lookup reads one row, and the
 * active-image lookup reads every row into a dictionary.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DBAdapter;

namespace DAL
{
    public class ImageDAL
    {
        public static string GetImage(string name, bool factoryDefault = false)
        {
            // Stays the empty string when the procedure returns no row.
            var base64File = "";

            var parameters = new SqlParams
            {
                new SqlParameter("@name", name),
                new SqlParameter("@factory_default", factoryDefault)
            };

            using (SqlConnection conn = DbHelper.GetConnection("GetImage " + parameters.ToStringSingleLine(), "GetImage"))
            {
                using (var reader = DbHelper.ExecuteReaderEx(conn, "GetImage", parameters))
                {
                    // Only the first row is read, and any further rows are ignored.
                    if (reader.Read())
                    {
                        base64File = reader.GetString("base64_file");
                    }
                }
            }
            return base64File;
        }

        public static Dictionary<string, string> GetAllActiveImages()
        {
            var imagesList = new Dictionary<string, string>();
            using (SqlConnection conn = DbHelper.GetConnection("GetAllActiveImages", "GetAllActiveImages"))
            {
                using (var reader = DbHelper.ExecuteReaderEx(conn, "GetAllActiveImages"))
                {
                    while (reader.Read())
                    {
                        var name = reader.GetString("name");
                        var base64File = reader.GetString("base64_file");

                        // Dictionary.Add throws ArgumentException if the procedure returns the
                        // same name twice, so the names must be unique.
                        imagesList.Add(name, base64File);
                    }

                }
                
                // Returning inside the using block still disposes the connection, after the reader
                // has already been closed.
                return imagesList;
            }
        }

        public static void SetImage(string name, string base64File)
        {
            var parameters = new List<SqlParameter>
                             {
                                 new SqlParameter("@name", name),
                                 new SqlParameter("@base64_file", base64File)
                             };
            using (SqlConnection conn = DbHelper.GetConnection("SetImage " + parameters.ToStringSingleLine(), "SetImage"))
            {
                DbHelper.ExecuteProcedure(conn, "SetImage", parameters);
            }
        }
    }
}
