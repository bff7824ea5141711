using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;

namespace Selrifen.DataMover.Api.Services
{
    /// <summary>
    /// Runs the SQL a collector sends against the central database and returns the result as the RestSql
    /// clients read it (RestSqlDataReader, RestSqlFileParser, RestSqlExecuter): the column names on the
    /// first line, then one line per row, lines split by '\n' and fields by the unit separator U+001F, NULL
    /// as an empty field. The first result set that has columns is returned; a batch that returns no rows
    /// gives an empty string, which the controller answers with its empty-result marker.
    /// </summary>
    public class QueryService : IQueryService
    {
        public const string CsvDelimiter = "\u001f";

        public string RunQuery(string query)
        {
            using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
            using var command = new SqlCommand(query, connection);
            connection.Open();
            using var reader = command.ExecuteReader();
            return ReadResult(reader);
        }

        public static string ReadResult(DbDataReader reader)
        {
            do
            {
                if (reader.FieldCount == 0)
                {
                    continue;
                }

                var lines = new List<string>
                {
                    string.Join(CsvDelimiter, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName))
                };
                while (reader.Read())
                {
                    lines.Add(string.Join(CsvDelimiter, Enumerable.Range(0, reader.FieldCount)
                        .Select(i => reader.IsDBNull(i) ? string.Empty : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture))));
                }

                return lines.Count > 1 ? string.Join("\n", lines) : string.Empty;
            }
            while (reader.NextResult());

            return string.Empty;
        }
    }
}
