/*
 * Delegate that turns a SqlDataReader into a result of type T.
 */
using System.Data.SqlClient;

namespace DAL.DBAdapter
{
    public delegate T SqlDataReaderExtractor<out T>(SqlDataReader dataReader);
}
